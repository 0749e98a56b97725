/*
 * A UserControl that draws a filled corner shape with a caption. LCARSBow recomputes its path
 * geometry whenever its size, inner dimensions, rounding, alignment or padding change. Its fill
 * comes from SingleBrush, or from a timer that picks a random entry of BrushList at random
 * intervals. The timer exists only after InitTimer is given a Random. It runs only while BrushList
 * has entries.
 */
namespace LCARS_Terminal {
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Threading;
    
    
    public partial class LCARSBow : UserControl {
        
        /// <summary>
        /// Starts true in the constructor. When false, updatePath draws both corners as sharp right
        /// angles (radii 0).
        /// </summary>
        private bool rounded;
        
        /// <summary>
        /// Holds the index of the brush last chosen by brushTimer_Tick. It is overwritten on every
        /// tick that finds a non-empty list.
        /// </summary>
        private int colorIndex;
        
        private double innerHeight;
        
        private double innerWidth;
        
        private double contentPadding;
        
        private Brush singleBrush;
        
        private System.Collections.Generic.List<Brush> brushList;
        
        private System.Random random;
        
        private BowAlignment alignment;
        
        /// <summary>
        /// Uses a Windows Forms timer, so Tick runs on the thread that created it. Interval is in
        /// milliseconds.
        /// </summary>
        private System.Windows.Forms.Timer brushTimer;
        
        public LCARSBow() {
            this.InitializeComponent();
            this.rounded = true;
            this.brushList = new System.Collections.Generic.List<Brush>();
            // The geometry is built from ActualWidth and ActualHeight, so every resize has to
            // rebuild it.
            this.SizeChanged += new SizeChangedEventHandler(this.Event_SizeChanged);
        }
        
        /// <summary>
        /// Selects which of the four layouts updatePath builds. Each layout places the outer arc
        /// and the inner arc in different corners.
        /// </summary>
        public enum BowAlignment {
            
            SouthWest = 0,
            
            SouthEast = 1,
            
            NorthWest = 2,
            
            NorthEast = 3,
        }
        
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        public BowAlignment Alignment {
            get {
                return this.alignment;
            }
            set {
                this.alignment = value;
                this.updatePath();
            }
        }
        
        [System.ComponentModel.CategoryAttribute("Pinsel")]
        public System.Collections.Generic.List<Brush> BrushList {
            get {
                return this.brushList;
            }
            // Assigning the list starts or stops the timer; stopping it restores the single brush.
            // Adding to or removing from the list returned by the getter does not, until the next
            // tick or assignment.
            set {
                this.brushList = value;
                this.updateTimer();
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(6)]
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        public double ContentPadding {
            get {
                return this.contentPadding;
            }
            // createLabelMargin must run before updatePath, because updatePath sizes the label
            // from label.Margin.Left.
            set {
                this.contentPadding = value;
                this.createLabelMargin();
                this.updatePath();
            }
        }
        
        /// <summary>
        /// Hides the inherited FontSize, so the label margin is recalculated only when the size is
        /// set through this type. Setting it through a UserControl reference or a style bypasses
        /// this setter.
        /// </summary>
        public new double FontSize {
            get {
                return base.FontSize;
            }
            set {
                base.FontSize = value;
                this.createLabelMargin();
            }
        }
        
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        public System.Windows.HorizontalAlignment HorizontalLabelAlignment {
            get {
                return this.label.HorizontalContentAlignment;
            }
            set {
                this.label.HorizontalContentAlignment = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(32)]
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        public double InnerWidth {
            get {
                return this.innerWidth;
            }
            set {
                this.innerWidth = value;
                this.updatePath();
            }
        }
        
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        [System.ComponentModel.DefaultValueAttribute(16)]
        public double InnerHeight {
            get {
                return this.innerHeight;
            }
            set {
                this.innerHeight = value;
                this.updatePath();
            }
        }
        
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        public bool IsRounded {
            get {
                return this.rounded;
            }
            set {
                this.rounded = value;
                this.updatePath();
            }
        }
        
        [System.ComponentModel.CategoryAttribute("Pinsel")]
        public Brush SingleBrush {
            get {
                return this.singleBrush;
            }
            // Applied at once only when there is no brush list. Otherwise the timer keeps choosing
            // from the list, and singleBrush is used only once a tick or an assignment of the list
            // finds it empty.
            set {
                this.singleBrush = value;
                if (((this.brushList == null) 
                            || (this.brushList.Count == 0))) {
                    this.path.Fill = value;
                }
            }
        }
        
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        public string Text {
            get {
                // Returns null for empty content. Any non-string content is reported through its
                // ToString.
                if ((this.label.Content == null)) {
                    return null;
                }
                return this.label.Content.ToString();
            }
            set {
                this.label.Content = value;
            }
        }
        
        [System.ComponentModel.CategoryAttribute("Eigene Eigenschaften")]
        public System.Windows.VerticalAlignment VerticalLabelAlignment {
            get {
                return this.label.VerticalContentAlignment;
            }
            set {
                this.label.VerticalContentAlignment = value;
            }
        }
        
        /// <summary>
        /// On each tick, picks a uniform random index from 0 to Count-1 and fills the path with
        /// that brush, or falls back to singleBrush when the list is empty. It then re-randomises
        /// the next interval.
        /// </summary>
        private void brushTimer_Tick(object sender, EventArgs e) {
            try {
                if (((this.brushList != null) 
                            && (this.brushList.Count > 0))) {
                    this.colorIndex = this.random.Next(this.brushList.Count);
                    this.path.Fill = this.brushList[this.colorIndex];
                }
                else {
                    this.path.Fill = this.singleBrush;
                }
                // Next(25000) yields 0 to 24999, so the next change comes after 5000 to 29999 ms.
                this.brushTimer.Interval = (5000 + this.random.Next(25000));
            }
            catch (Exception ex) {
                // Errors are passed to the application dispatcher at Send priority. The callback
                // logs them with a fixed message and throws a new exception that wraps the
                // original.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, new DispatcherOperationCallback(delegate (object arg) {
                            Exception exception = arg as Exception;
                            string message = "Fehler beim Zeichnen des LCARS-Bogens";
                            Logger.Exception(exception, message);
                            throw new Exception(message, exception);
                        }), ex);
            }
        }
        
        private void Event_SizeChanged(object sender, SizeChangedEventArgs e) {
            this.updatePath();
        }
        
        /// <summary>
        /// A null Random is ignored and no timer is created, so the fill never cycles. The shared
        /// Random is kept for later ticks. The first interval is drawn the same way as in the tick
        /// handler, and updateTimer decides whether the timer starts right away.
        /// </summary>
        public void InitTimer(System.Random random) {
            if ((random == null)) {
                return;
            }
            this.random = random;
            this.brushTimer = new System.Windows.Forms.Timer();
            this.brushTimer.Interval = (5000 + random.Next(25000));
            this.brushTimer.Tick += new System.EventHandler(this.brushTimer_Tick);
            this.updateTimer();
        }
        
        private void updateTimer() {
            // Before InitTimer there is no timer, so the BrushList setter has nothing to start.
            if ((this.brushTimer == null)) {
                return;
            }
            if (((this.brushList != null) 
                        && (this.brushList.Count > 0))) {
                this.brushTimer.Start();
            }
            else {
                this.brushTimer.Stop();
                this.path.Fill = this.singleBrush;
            }
        }
        
        /// <summary>
        /// Derives the label margin from padding and font size. For example, FontSize 12 and
        /// padding 6 give 12/4.25+5 ≈ 7.82, which rounds to 8. That makes Top and Bottom 6-8 = -2,
        /// and Left and Right 6-5 = 1.
        /// </summary>
        private void createLabelMargin() {
            Thickness thickness = new Thickness();
            thickness.Top = (this.contentPadding - Math.Round(((this.FontSize / 4.25) 
                               + 5), MidpointRounding.AwayFromZero));
            thickness.Left = (this.contentPadding - 5);
            thickness.Right = (this.contentPadding - 5);
            thickness.Bottom = thickness.Top;
            this.label.Margin = thickness;
        }
        
        /// <summary>
        /// Builds one closed figure from an outer arc of radius outerRadius and an inner arc of
        /// radius innerRadius. barWidth and barHeight are the inner width and height, each capped
        /// at the control's actual size.
        /// </summary>
        private void updatePath() {
            // Inner width and height start at 0. Until both are set, the existing path data is
            // left unchanged.
            if ((this.innerWidth.Equals(0) 
                        || this.innerHeight.Equals(0))) {
                return;
            }
            PathFigure pathFigure = new PathFigure();
            PathGeometry pathGeometry = new PathGeometry();
            Point point = new Point();
            double barWidth = Math.Min(this.innerWidth, this.ActualWidth);
            double barHeight = Math.Min(this.innerHeight, this.ActualHeight);
            // The label gets the inner width minus both side margins. A non-positive result keeps
            // the label's previous width.
            double labelWidth = (barWidth - (2 * this.label.Margin.Left));
            if ((labelWidth > 0)) {
                this.label.Width = labelWidth;
            }
            double innerRadius;
            double outerRadius;
            if ((this.rounded == false)) {
                innerRadius = 0;
                outerRadius = 0;
            }
            else if (!barHeight.Equals(barWidth)) {
                outerRadius = Math.Min(64, ((Math.Max(barHeight, barWidth) 
                                * 2) 
                                / 3));
                double radiusLimit = (this.ActualHeight * 0.8);
                if ((outerRadius > radiusLimit)) {
                    outerRadius = radiusLimit;
                }
                radiusLimit = (this.ActualWidth * 0.8);
                if ((outerRadius > radiusLimit)) {
                    outerRadius = radiusLimit;
                }
                innerRadius = Math.Min((outerRadius / 3), ((Math.Min((this.ActualWidth - barWidth), (this.ActualHeight - barHeight)) 
                                * 2) 
                                / 3));
            }
            else {
                innerRadius = Math.Min(64, (barWidth / 2));
                outerRadius = (innerRadius + barWidth);
                if ((outerRadius > this.ActualHeight)) {
                    outerRadius = this.ActualHeight;
                }
                if ((outerRadius > this.ActualWidth)) {
                    outerRadius = this.ActualWidth;
                }
            }
            switch (this.alignment) {
                // Traces a bar of height barHeight along the top and a bar of width barWidth down the
                // right edge. The outer arc sits at the top-right corner and the inner arc where the
                // two bars meet. The label goes right when the vertical bar is wider than the top bar
                // is high, otherwise bottom.
                case BowAlignment.SouthWest:
                    if ((barWidth > barHeight)) {
                        this.label.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    }
                    else {
                        this.label.VerticalAlignment = VerticalAlignment.Bottom;
                    }
                    point.X = 0;
                    point.Y = 0;
                    pathFigure.StartPoint = point;
                    point.X = (this.ActualWidth - outerRadius);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = this.ActualWidth;
                    point.Y = outerRadius;
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0, false, SweepDirection.Clockwise, true));
                    point.Y = this.ActualHeight;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = (this.ActualWidth - barWidth);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = (barHeight + innerRadius);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = (point.X - innerRadius);
                    point.Y = (point.Y - innerRadius);
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0, false, SweepDirection.Counterclockwise, true));
                    point.X = 0;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = 0;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    break;
                // Mirrors the previous case left to right: the vertical bar runs down the left
                // edge, and the sweep directions are swapped so the arcs still bulge outward.
                case BowAlignment.SouthEast:
                    if ((barWidth > barHeight)) {
                        this.label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    }
                    else {
                        this.label.VerticalAlignment = VerticalAlignment.Bottom;
                    }
                    point.X = this.ActualWidth;
                    point.Y = 0;
                    pathFigure.StartPoint = point;
                    point.X = outerRadius;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = 0;
                    point.Y = outerRadius;
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0, false, SweepDirection.Counterclockwise, true));
                    point.Y = this.ActualHeight;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = barWidth;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = (barHeight + innerRadius);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = (point.X + innerRadius);
                    point.Y = (point.Y - innerRadius);
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0, false, SweepDirection.Clockwise, true));
                    point.X = this.ActualWidth;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = 0;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    break;
                // Mirrors the first case top to bottom: the horizontal bar lies along the bottom
                // edge, so Y values are measured up from ActualHeight and the sweeps are reversed.
                case BowAlignment.NorthWest:
                    if ((barWidth > barHeight)) {
                        this.label.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    }
                    else {
                        this.label.VerticalAlignment = VerticalAlignment.Top;
                    }
                    point.X = 0;
                    point.Y = this.ActualHeight;
                    pathFigure.StartPoint = point;
                    point.X = (this.ActualWidth - outerRadius);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = this.ActualWidth;
                    point.Y = (this.ActualHeight - outerRadius);
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0, false, SweepDirection.Counterclockwise, true));
                    point.Y = 0;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = (this.ActualWidth - barWidth);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = (this.ActualHeight - barHeight - innerRadius);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = (point.X - innerRadius);
                    point.Y = (point.Y + innerRadius);
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0, false, SweepDirection.Clockwise, true));
                    point.X = 0;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = this.ActualHeight;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    break;
                // Mirrors both axes: the bars run along the bottom and the left edge, and the
                // outer arc is at the bottom-left corner.
                case BowAlignment.NorthEast:
                    if ((barWidth > barHeight)) {
                        this.label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    }
                    else {
                        this.label.VerticalAlignment = VerticalAlignment.Top;
                    }
                    point.X = this.ActualWidth;
                    point.Y = this.ActualHeight;
                    pathFigure.StartPoint = point;
                    point.X = outerRadius;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = 0;
                    point.Y = (this.ActualHeight - outerRadius);
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0, false, SweepDirection.Clockwise, true));
                    point.Y = 0;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = barWidth;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = (this.ActualHeight - barHeight - innerRadius);
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.X = (point.X + innerRadius);
                    point.Y = (point.Y + innerRadius);
                    pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0, false, SweepDirection.Counterclockwise, true));
                    point.X = this.ActualWidth;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    point.Y = this.ActualHeight;
                    pathFigure.Segments.Add(new LineSegment(point, true));
                    break;
            }
            // The figure is never marked closed, but its last segment returns to the start point,
            // so the outline is complete and is filled as one area.
            pathGeometry.Figures.Add(pathFigure);
            this.path.Data = pathGeometry;
        }
    }
}
