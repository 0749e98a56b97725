/*
 * Draws up to Lines traces over a ruled grid. Each trace is fed one sample at a time through
 * SetValue into a 60-slot ring buffer that a sweep overwrites from left to right. SetValue
 * advances the buffer, recomputes the y range from the stored samples when either scale limit is
 * NaN, and calls updatePath. updatePath keeps two Path shapes per trace in gridPaths matched to
 * Lines and rebuilds their geometry and gradient strokes from the buffer, drawing the current
 * sweep and what is left of the previous sweep separately so the older part can fade. updateView
 * rebuilds the grid rows, columns and rule rectangles apart from the traces, and Lines has to be
 * set before SetValue or SetColor do anything, because both ignore indices outside the trace list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace LCARS_Terminal
{
    /// <summary>
    /// Interaction logic for LCARSGraph.xaml
    /// </summary>
    public partial class LCARSGraph : UserControl
    {
        /// <summary>
        /// State of one trace: the ring buffer of samples, valueIdx as the slot last written (-1
        /// before the first sample), valueUsed as the count of filled slots capped at the buffer
        /// length, the colour for both strokes, and two shapes, where newPath draws the current
        /// sweep and prevPath the rest of the previous one.
        /// </summary>
        private class LineData
        {
           public Path newPath;
           public Path prevPath;
           public double[] valueList;
           public int valueIdx;
           public int valueUsed;
           public Color color;
        }

        private bool allowUpdate;
        private int columns;
        private int columnGroup;
        /// <summary>
        /// Number of traces; updatePath grows or shrinks lineList to match it.
        /// </summary>
        private int lines;
        private int rows;
        /// <summary>
        /// Length of every trace's ring buffer; it also sets the x spacing, with slot 0 at the left
        /// edge and slot valueMax-1 at the right.
        /// </summary>
        private int valueMax;
        /// <summary>
        /// Requested y limits; NaN in either one makes SetValue derive both Actual limits from the
        /// data.
        /// </summary>
        private double scaleMin;
        private double scaleMax;
        private Brush labelBrush;
        private Brush lineBrush;
        private List<LineData> lineList;
        private Thickness labelmargin;

        /// <summary>
        /// Limits actually used to map samples to y positions; updatePath divides by their
        /// difference, so they have to differ once a trace has two samples.
        /// </summary>
        public double ActualScaleMin { get; private set; }
        public double ActualScaleMax { get; private set; }

        /// <summary>
        /// Initialisiert eine neue Instanz der LCARSGraph Klasse.
        /// </summary>
        public LCARSGraph()
        {
            InitializeComponent();
            lineList = new List<LineData>();
            // Number of samples a line keeps.
            valueMax = 60;
            columnGroup = 1;
            // NaN scales the graph from its values.
            scaleMin = double.NaN;
            scaleMax = double.NaN;
        }

        /// <summary>
        /// Legt fest oder gibt fest, ob der Graph sich aktualisieren kann.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public bool AllowUpdate
        {
            get { return allowUpdate; }
            set
            {
                allowUpdate = value;
                // Only a true value rebuilds the grid; setting false leaves the current grid as it
                // is.
                if (allowUpdate)
                {
                    updateView();
                }
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, wie Spalten gruppiert werden.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int ColumnGroup
        {
            get { return columnGroup; }
            set
            {
                // Values below 1 and unchanged values are ignored. E.g. with 4 columns and a group
                // of 2, vertical rules are drawn only before the first and third column.
                if (value >= 1 && value != columnGroup)
                {
                    columnGroup = value;
                    updateView();
                }
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, wie viele Spalten der Graph haben soll.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int Columns
        {
            get { return columns; }
            set
            {
                // Fewer than 2 columns or an unchanged value is ignored, and the grid stays as it
                // is.
                if (value >= 2 && value != columns)
                {
                    columns = value;
                    updateView();
                }
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, welchen Zwischenraum die Beschriftung haben soll.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public Thickness LabelMargin 
        {
            get { return labelmargin; }
            set
            {
                // The same margin goes to all four corner labels.
                labelmargin = value;
                lblNorthEast.Margin = labelmargin;
                lblNorthWest.Margin = labelmargin;
                lblSouthEast.Margin = labelmargin;
                lblSouthWest.Margin = labelmargin;
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, was in der Beschriftung oben rechts stehen soll.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public Object LabelNorthEast
        {
            get { return lblNorthEast.Content; }
            set { lblNorthEast.Content = value; }
        }

        /// <summary>
        /// Legt fest oder gibt fest, was in der Beschriftung oben links stehen soll.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public Object LabelNorthWest
        {
            get { return lblNorthWest.Content; }
            set { lblNorthWest.Content = value; }
        }

        /// <summary>
        /// Legt fest oder gibt fest, was in der Beschriftung unten rechts stehen soll.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public Object LabelSouthEast
        {
            get { return lblSouthEast.Content; }
            set { lblSouthEast.Content = value; }
        }

        /// <summary>
        /// Legt fest oder gibt fest, was in der Beschriftung unten links stehen soll.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public Object LabelSouthWest
        {
            get { return lblSouthWest.Content; }
            set { lblSouthWest.Content = value; }
        }

        /// <summary>
        /// Legt fest oder gibt fest, mit welchem Pinsel der Text der Beschriftung gefüllt wird.
        /// </summary>
        [System.ComponentModel.Category("Pinsel")]
        public Brush LabelBrush
        {
            get { return labelBrush; }
            set 
            {
                labelBrush = value;
                lblNorthEast.Foreground = labelBrush;
                lblNorthWest.Foreground = labelBrush;
                lblSouthEast.Foreground = labelBrush;
                lblSouthWest.Foreground = labelBrush;
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, mit welchem Pinsel die Linen gefüllt werden.
        /// </summary>
        [System.ComponentModel.Category("Pinsel")]
        public Brush LineBrush 
        {
            get { return lineBrush; }
            set
            {
                lineBrush = value;
                // Every child of gridLines and gridRight is cast to Rectangle, so both panels may
                // hold nothing else; rules that updateView creates later take lineBrush when they
                // are made.
                foreach (Rectangle gridItemLine in gridLines.Children)
                {
                    gridItemLine.Fill = lineBrush;
                }
                foreach (Rectangle gridItemRight in gridRight.Children)
                {
                    gridItemRight.Fill = lineBrush;
                }
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, wie viele Linien der Graph hat.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int Lines 
        {
            get { return lines; }
            set 
            { 
                // Only a real change resizes the trace list; values below 1 are ignored, so at
                // least one trace is kept once Lines is set.
                if (value >= 1 && value != lines)
                {
                    lines = value;
                    updatePath();
                }
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, wie viele Zeilen der Graph hat.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public int Rows 
        {
            get { return rows; }
            set
            {
                // Fewer than 2 rows or an unchanged value is ignored, as with Columns.
                if (value >= 2 && value != rows)
                {
                    rows = value;
                    updateView();
                }
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, welchen Mindestwert der Graph darstellt.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public double ScaleMin 
        {
            get { return scaleMin; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN while the limit is
                // already NaN does nothing. Setting NaN leaves ActualScaleMin at its old value
                // until the next SetValue recomputes it.
                if (!value.Equals(scaleMin))
                {
                    scaleMin = value;
                    if (!scaleMin.Equals(double.NaN))
                    {
                        ActualScaleMin = scaleMin;
                    }
                    updatePath();
                }
            }
        }

        /// <summary>
        /// Legt fest oder gibt fest, welchen Höchstwert der Graph darstellt.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public double ScaleMax 
        {
            get { return scaleMax; }
            set
            {
                // Same rules as ScaleMin: a NaN leaves ActualScaleMax unchanged until SetValue
                // recalculates both limits.
                if (!value.Equals(scaleMax))
                {
                    scaleMax = value;
                    if (!scaleMax.Equals(double.NaN))
                    {
                        ActualScaleMax = scaleMax;
                    }
                    updatePath();
                }
            }
        }

        /// <summary>
        /// Picks a y range symmetric around zero from every stored sample of every trace, so zero
        /// always maps to half the height. E.g. samples -3 and 8 give -8..8. Both Actual limits are
        /// overwritten, even one the caller set explicitly while only the other is NaN.
        /// </summary>
        private void calcMinMax()
        {
			//Step 1: Calc actual min/max
			double newActualMin = double.MaxValue;
			// Start values that any real sample replaces; SetValue stores a sample before it calls
			// this, so at least one sample always replaces them.
			double newActualMax = double.MinValue;

			for (int outerLoopIdx = 0; outerLoopIdx < lines; outerLoopIdx++)
			{
				var lineData = lineList[outerLoopIdx];
				for (int innerLoopIdx = 0; innerLoopIdx < lineData.valueUsed; innerLoopIdx++)
				{
					double value = lineData.valueList[innerLoopIdx];
					if (value < newActualMin) { newActualMin = value; }
					if (value > newActualMax) { newActualMax = value; }
				}
			}

			//Step 2: Choose max abs
			double maxAbs = Math.Max(Math.Abs(newActualMax), Math.Abs(newActualMin));
			// All-zero data would give an empty range and a division by zero in updatePath, so a
			// fixed range of -100..100 is used instead.
			if (maxAbs == 0.0) { maxAbs = 100.0; } //special case

			//Step 3: Set min/max accordingly
			ActualScaleMin = -maxAbs;
			ActualScaleMax =  maxAbs;
        }

        /// <summary>
        /// Builds the horizontal stroke brush for one of a trace's two paths; fading true gives the
        /// brush for the previous-sweep path and false the brush for the current sweep. A
        /// LinearGradientBrush maps to the path's bounding box by default, so offsets are fractions
        /// of that path's own width, not the graph's. The faded colour is always taken from
        /// data.color, and the callers also pass data.color as pathColor.
        /// </summary>
        private LinearGradientBrush getGradient(LineData data, Boolean fading, Color pathColor) 
        {
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.StartPoint = new Point(0.0, 0.5);
            brush.EndPoint = new Point(1.0, 0.5);
            
            // (valueMax - 1) / 2 is integer division, 29 for 60 slots, so this branch covers a
            // newest sample in the left half.
            if (data.valueIdx <= (valueMax-1)/2)
            {
                if (!fading)
                {
                    brush.GradientStops.Add(new GradientStop(pathColor, 0.0));
                    brush.GradientStops.Add(new GradientStop(pathColor, 1.0));
                }
                else
                {
                    brush.GradientStops.Add(new GradientStop(Colors.Transparent, 0.0));
                    // The older trace fades in from transparent at its left end, the newest
                    // sample, and reaches full colour about 29.5 slots further right. For valueIdx
                    // 10 the offset is 29.5 / 49 ≈ 0.60 of a path spanning slots 10 to 59.
                    brush.GradientStops.Add(new GradientStop(pathColor, 
                        (((valueMax - 1) / 2.0) / (((valueMax - 1) - data.valueIdx)))));
                    brush.GradientStops.Add(new GradientStop(pathColor, 1.0));
                }
            }
            else
            {
                Color fadedColor = new Color();
                fadedColor.R = data.color.R;
                fadedColor.G = data.color.G;
                fadedColor.B = data.color.B;
                // Alpha falls linearly from 255 at the middle slot to 0 at the last slot: valueIdx
                // 44 gives (1 - 14.5 / 59 · 2) · 255 ≈ 130, and valueIdx 59 gives 0.
                fadedColor.A = (byte)Math.Round(((1.0-(data.valueIdx-0.5*(valueMax - 1))/(valueMax - 1)*2.0) * 255.0));
                if (!fading)
                {
                    brush.GradientStops.Add(new GradientStop(fadedColor, 0.0));
                    // The current sweep starts at its left edge in the faded colour and reaches
                    // full colour at (valueIdx - 29.5) / valueUsed; with a full buffer and
                    // valueIdx 44 that is 14.5 / 60 ≈ 0.24.
                    brush.GradientStops.Add(new GradientStop(pathColor, (data.valueIdx - 0.5 * 
                        (valueMax - 1)) / data.valueUsed));
                    brush.GradientStops.Add(new GradientStop(pathColor, 1.0));
                }
                else
                {
                    // The older trace runs from transparent at its left end to the faded colour at
                    // the right edge, so it vanishes as the sweep nears the right side.
                    brush.GradientStops.Add(new GradientStop(Colors.Transparent, 0.0));
                    brush.GradientStops.Add(new GradientStop(fadedColor, 1.0));
                }
            }

            return brush;
        }

        /// <summary>
        /// Matches the trace list to Lines, then redraws every trace that has at least two samples
        /// at the current size of gridLines; traces with fewer samples keep their old geometry. The
        /// mapping height · (0.975 - 0.95 · (v - min) / (max - min)) puts ActualScaleMin at 97.5 %
        /// of the height and ActualScaleMax at 2.5 %, leaving a margin at top and bottom. For the
        /// range -8..8, a value of 0 lands at half the height.
        /// </summary>
        private void updatePath() 
        {
            #region "Lines anpassen"
            while (lines > lineList.Count)
            {
                // New traces start white and empty, and valueIdx -1 makes the first SetValue write
                // slot 0; both shapes go into gridPaths here and leave it together below.
                LineData toAdd = new LineData();
                toAdd.color = Colors.White;
                toAdd.valueList = new double[valueMax];
                toAdd.valueIdx = -1;
                toAdd.valueUsed = 0;
                toAdd.newPath = new Path();
                toAdd.newPath.ClipToBounds = true;
                toAdd.newPath.StrokeLineJoin = PenLineJoin.Round;
                toAdd.newPath.StrokeThickness = 5.0;
                gridPaths.Children.Add(toAdd.newPath);
                toAdd.prevPath = new Path();
                toAdd.prevPath.ClipToBounds = true;
                toAdd.prevPath.StrokeLineJoin = PenLineJoin.Round;
                toAdd.prevPath.StrokeThickness = 5.0;
                gridPaths.Children.Add(toAdd.prevPath);
                lineList.Add(toAdd);
            }
            // Surplus traces are dropped from the end together with both their shapes, so the
            // remaining traces keep their indices.
            while (lines < lineList.Count)
            {
                LineData toRemove = lineList[lines];
                gridPaths.Children.Remove(toRemove.newPath);
                gridPaths.Children.Remove(toRemove.prevPath);
                lineList.Remove(toRemove);
            }
            #endregion
            for (int lineIdx = 0; lineIdx < lines; lineIdx++)
            {
                LineData data = lineList[lineIdx];
                if (data.valueUsed >= 2)
                {
                    PathFigure newFigure = new PathFigure();
                    PathFigure prevFigure = new PathFigure();
                    PathGeometry newGeometry = new PathGeometry();
                    PathGeometry prevGeometry = new PathGeometry();
                    Point newPt = new Point();
                    double width = gridLines.ActualWidth;
                    double height = gridLines.ActualHeight;
                    // There are valueMax - 1 gaps across the width, so slot 0 sits at x = 0 and
                    // the last slot at the right edge.
                    double spaceX = width / (valueMax - 1);
                    newPt.X = 0.0;
                    newPt.Y = height * (0.975 - 0.95 * 
                        (data.valueList[0] - ActualScaleMin) / (ActualScaleMax - ActualScaleMin));
                    // prevFigure draws the current sweep, from slot 0 up to the newest sample at
                    // valueIdx.
                    prevFigure.StartPoint = newPt;
                    // Only a full buffer has samples of the previous sweep to the right of the
                    // newest one. That figure starts at the newest sample's x and takes its height
                    // from the following slot, wrapping to slot 0.
                    if (data.valueUsed == valueMax)
                    {
                        double scale = (data.valueList[(data.valueIdx + 1) % valueMax] - ActualScaleMin) 
                            / (ActualScaleMax - ActualScaleMin);
                        newPt.X = data.valueIdx * spaceX;
                        newPt.Y = height * (0.975 - 0.95 * scale);
                        newFigure.StartPoint = newPt;
                    }
                    // Slots up to valueIdx belong to the current sweep and later slots to the
                    // previous sweep; before the buffer is full valueIdx equals valueUsed - 1, so
                    // every slot goes to the current sweep.
                    for (int valueIdx = 1; valueIdx < data.valueUsed; valueIdx++)
                    {
                        if (valueIdx <= data.valueIdx) 
                        {
                            newPt.X = valueIdx * spaceX;
                            newPt.Y = height * (0.975 - 0.95 * (data.valueList[valueIdx] - ActualScaleMin) 
                                / (ActualScaleMax - ActualScaleMin));
                            prevFigure.Segments.Add(new LineSegment(newPt, true));
                        } 
                        else 
                        {
                            newPt.X = valueIdx * spaceX;
                            newPt.Y = height * (0.975 - 0.95 * (data.valueList[valueIdx] - ActualScaleMin) 
                                / (ActualScaleMax - ActualScaleMin));
                            newFigure.Segments.Add(new LineSegment(newPt, true));
                        }
                    }
                    // The current-sweep figure goes into newPath and the previous-sweep figure
                    // into prevPath; prevPath geometry and stroke are replaced only once the
                    // buffer is full and are left unchanged before that.
                    newGeometry.Figures.Add(prevFigure);
                    data.newPath.Data = newGeometry;
                    if (data.valueUsed == valueMax)
                    {
                        prevGeometry.Figures.Add(newFigure);
                        data.prevPath.Data = prevGeometry;
                    }

                    data.newPath.Stroke = getGradient(data, false, data.color);
                    if (data.valueUsed == valueMax)
                    {
                        data.prevPath.Stroke = getGradient(data, true, data.color);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the rule grid from scratch. 2·rows+1 row definitions alternate 2-pixel rule
        /// rows with star-sized rows, putting a rule above, between and below the rows; e.g. 3 rows
        /// give 7 definitions with rules at 0, 2, 4 and 6. Columns use 2·columns definitions
        /// starting with a 2-pixel one, so a vertical rule can precede each column but none is
        /// added after the last.
        /// </summary>
        private void updateView()
        {
            gridLines.Children.Clear();
            gridLines.ColumnDefinitions.Clear();
            gridLines.RowDefinitions.Clear();

            // Zeilen anlegen
            for (int rowIdx = 0; rowIdx < 2 * rows + 1; rowIdx++)
            {
                RowDefinition newRow = new RowDefinition();

                if (rowIdx % 2 == 0)
                {
                    newRow.Height = new GridLength(2.0);

                    Rectangle newLine = new Rectangle();
                    newLine.Fill = lineBrush;
                    gridLines.Children.Add(newLine);
                    Grid.SetRow(newLine, rowIdx);
                    // Horizontal rules span every column definition.
                    Grid.SetColumnSpan(newLine, 2 * columns);
                }
                else 
                {
                    newRow.Height = new GridLength(1.0, GridUnitType.Star);
                }
                gridLines.RowDefinitions.Add(newRow);
            }

            // Spalten aneglen
            for (int columnIdx = 0; columnIdx < 2 * columns; columnIdx++) 
            {
                ColumnDefinition newColumn = new ColumnDefinition();

                if (columnIdx % 2 == 0)
                {
                    newColumn.Width = new GridLength(2.0);

                    // Only every columnGroup-th separator gets a rule: with columnGroup 2 the
                    // separators at indices 0, 4, 8 and so on are drawn, and the others stay empty
                    // 2-pixel gaps.
                    if (columnIdx % (2 * columnGroup) == 0)
                    {
                        Rectangle newLine = new Rectangle();
                        newLine.Fill = lineBrush;
                        gridLines.Children.Add(newLine);
                        Grid.SetColumn(newLine, columnIdx);
                        // Vertical rules span all rows, including the top and bottom rule rows.
                        Grid.SetRowSpan(newLine, 2 * rows + 1);
                    }
                }
                else
                {
                    newColumn.Width = new GridLength(1.0, GridUnitType.Star);
                }
                gridLines.ColumnDefinitions.Add(newColumn);
            }
        }

        /// <summary>
        /// Passt den Graph an die Größe an.
        /// </summary>
        public void Resize()
        {
            // Trace positions depend on the ActualWidth and ActualHeight of gridLines, so this has
            // to run after the control changes size; the rules follow on their own through the
            // star rows and columns.
            updatePath();
        }

        /// <summary>
        /// Legt die Farbe eines Graphen fest.
        /// </summary>
        /// <param name="index">Index des Graphen.</param>
        /// <param name="color">Neue Farbe.</param>
        public void SetColor(int index, Color color)
        {
            // Indices outside the trace list are ignored without any error.
            if (index < 0 || index >= lineList.Count) { return; }

            LineData data = lineList[index];
            data.color = color;
            updatePath();
        }

        /// <summary>
        /// Setzt einen neuen Wert des Graphen.
        /// </summary>
        /// <param name="index">Index des Graphen.</param>
        /// <param name="value">Neuer Wert.</param>
        public void SetValue(int index, double value)
        {
            if (index < 0 || index >= lineList.Count) { return; }

            LineData data = lineList[index];
            // Moves to the next slot; from -1 the first sample lands in slot 0.
            data.valueIdx = (++data.valueIdx) % valueMax;
            // On wrap-around with a full buffer, slot 0 takes the last sample of the finished
            // sweep and the new sample goes to slot 1, so the new sweep starts where the old one
            // ended. E.g. with 60 slots, after valueIdx 59 the next sample is written to slot 1
            // and slot 0 holds the former slot 59.
            if (data.valueIdx == 0 && data.valueUsed == valueMax)
            {
                data.valueIdx = 1;
                data.valueList[0] = data.valueList[valueMax - 1];
            }
            data.valueList[data.valueIdx] = value;
            // valueUsed stops at valueMax; from then on it only marks the buffer as full.
            if (data.valueUsed < valueMax) { data.valueUsed++; }

            // NaN in either limit recomputes both Actual limits from all stored samples before
            // drawing.
            if (scaleMin.Equals(double.NaN) || scaleMax.Equals(double.NaN))
            {
                calcMinMax();
            }

            updatePath();
        }
    }
}
