/*
 * Draws a scale whose tick ruler switches between three layouts. Horizontal shows the value bar
 * with full-height ticks between a top and a bottom bar, while Top and Bottom hide the bar, show
 * the number labels and shorten the ticks to 6 pixels against one edge. Value clamps its input to
 * 0..1 and splits the star columns of the value grid in that ratio. Event_SizeChanged spreads the
 * number labels evenly across the width in the Top and Bottom layouts, and the brush properties
 * push their brush onto the matching XAML elements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace LCARS_Terminal
{
    /// <summary>
    /// Interaction logic for LCARSScale.xaml
    /// </summary>
    public partial class LCARSScale : UserControl
    {
        /// <summary>
        /// Ausrichtung der Skala.
        /// </summary>
        public enum ScaleAlignment
        {
            /// <summary>
            /// Ausrichtung oben.
            /// </summary>
            Top,
            /// <summary>
            /// Horizontale Ausrichtung.
            /// </summary>
            Horizontal,
            /// <summary>
            /// Ausrichtung unten
            /// </summary>
            Bottom
        }

        private double fill;
        private ScaleAlignment alignment;
        private Brush barBrush;
        private Brush lineBrush;
        private Brush numberBrush;

        /// <summary>
        /// Initialisiert eine neue Instanz der LCARSScale Klasse.
        /// </summary>
        public LCARSScale()
        {
            this.InitializeComponent();

            // Initial brushes are read from the XAML elements, so the getters report what is shown
            // before any setter runs; numberBrush stays null until it is set.
            barBrush = barValue.Fill;
            lineBrush = gripper.Fill;

            // Only the field is set; updateView does not run here, so visibilities stay as the
            // XAML defines them until Alignment is assigned.
            this.alignment = ScaleAlignment.Horizontal;
        }

		/// <summary>
		/// Gibt die Ausrichtung der Skala wieder.
		/// </summary>
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public ScaleAlignment Alignment
		{
			get { return alignment; }
			set 
			{
				alignment = value;
				updateView();
			}
		}

		/// <summary>
		/// Gibt den Pinsel wieder, mit dem der Skalenwert gefüllt wird.
		/// </summary>
		[System.ComponentModel.Category("Pinsel")]
		public Brush BarBrush
        {
            get { return barBrush; } 
            set { 
                barBrush = value;
                barValue.Fill = barBrush;
            }
        }

		/// <summary>
		/// Gibt den Pinsel wieder, mit dem die Linien gefüllt werden.
		/// </summary>
		[System.ComponentModel.Category("Pinsel")]
		public Brush LineBrush 
        {
            get { return lineBrush; }
            set 
            {
                lineBrush = value;
                // Every child of gridScale, the two bars included, is cast to Rectangle and
                // recoloured.
                foreach (Rectangle gridItem in gridScale.Children)
				{
                    gridItem.Fill = lineBrush;
                }
            }
        }

		/// <summary>
		/// Gibt den Pinsel wieder, mit dem der Wert gefüllt wird.
		/// </summary>
		[System.ComponentModel.Category("Pinsel")]
		public Brush NumberBrush 
        {
            get { return numberBrush; }
            set
            {
                numberBrush = value;
                // Every child of gridNumber has to be a Label, or the cast throws.
                foreach (Label gridItem in gridNumber.Children)
				{
                    gridItem.Foreground = numberBrush;
                }
            }
        }

		/// <summary>
		/// Legt den Skalenwert fest oder gibt den Wert wieder.
		/// </summary>
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		[System.ComponentModel.DefaultValue(0.75)]
        public double Value 
        { 
            get 
			{
				return fill; 
			}
            set 
			{ 
				// Clamping keeps both star widths non-negative. E.g. 0.75 gives columns of 0.75*
				// and 0.25*, so the bar takes three quarters of the space that columns 0 and 2
				// share.
				if (value < 0.0) 
				{
					fill = 0.0;
				}
                else if (value > 1.0)
				{
					fill = 1.0;
				}
                else
				{
					fill = value;
				}
                
                gridValue.ColumnDefinitions[0].Width = new GridLength(fill, GridUnitType.Star);
                gridValue.ColumnDefinitions[2].Width = new GridLength(1.0 - fill, GridUnitType.Star);
                
            }
        }

        private void Event_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            int labelCount = gridNumber.Children.Count;
            // There is nothing to spread with fewer than two labels, and idx / (labelCount - 1)
            // would divide by zero; the Horizontal layout hides the labels.
            if (labelCount < 2 || alignment == ScaleAlignment.Horizontal)
			{
				return; 
			}

            for (int idx = 0; idx < labelCount; idx++)
            {
                Label label = gridNumber.Children[idx] as Label;
                // Width goes back to automatic and the margin is cleared before ActualWidth is
                // read, then Width is fixed to that value so the calculation below works with a
                // known width.
                label.Width  = double.NaN;
                label.Margin = new Thickness();
                label.Width  = label.ActualWidth;

                double fraction =  1.0 * idx / (labelCount-1);

                Thickness margin = label.Margin;
                // Label idx starts at fraction idx/(n-1) of the width minus 4, shifted left by the
                // same fraction of its own width, and the last label gets the 4 back, so the first
                // sits flush left and the last flush right. E.g. width 404 and 5 labels 20 wide:
                // label 2 gets 200 - 10 = 190 and is centred at 200, label 4 gets 400 - 20 + 4 =
                // 384.
                margin.Left = idx * (gridNumber.ActualWidth - 4) / (labelCount - 1) - fraction * label.Width + (idx == labelCount - 1 ? 4 : 0);
                label.Margin = margin;
            }
        }

        /// <summary>
        /// Sets which parts are visible for the alignment, then resizes every tick in gridScale
        /// except the two bars: Top and Bottom pin the ticks at 6 pixels to that edge, and
        /// Horizontal stretches them to full height.
        /// </summary>
        private void updateView() 
        {
            switch (alignment)
            {
                case ScaleAlignment.Top:
                {
                    gridValue.Visibility = Visibility.Collapsed;
                    gridNumber.Visibility = Visibility.Visible;
                    barBottom.Visibility = Visibility.Collapsed;
                    barTop.Visibility = Visibility.Visible;
                    break;
                }
                case ScaleAlignment.Horizontal:
                {
                    gridValue.Visibility = Visibility.Visible;
                    gridNumber.Visibility = Visibility.Collapsed;
                    barBottom.Visibility = Visibility.Visible;
                    barTop.Visibility = Visibility.Visible;
                    break;
                }
                case ScaleAlignment.Bottom:
                {
                    gridValue.Visibility = Visibility.Collapsed;
                    gridNumber.Visibility = Visibility.Visible;
                    barBottom.Visibility = Visibility.Visible;
                    barTop.Visibility = Visibility.Collapsed;
                    break;
                }
            }

            foreach (Rectangle gridItem in gridScale.Children)
            {
                if (gridItem != barTop && gridItem != barBottom)
                {
                    switch (alignment)
                    {
                        case ScaleAlignment.Top:
                        {
                            gridItem.Height = 6;
                            gridItem.VerticalAlignment = VerticalAlignment.Top;
                            break;
                        }
                        case ScaleAlignment.Horizontal:
                        {
                            gridItem.Height = Double.NaN;
                            gridItem.VerticalAlignment = VerticalAlignment.Stretch;
                            break;
                        }
                        case ScaleAlignment.Bottom:
                        {
                            gridItem.Height = 6;
                            gridItem.VerticalAlignment = VerticalAlignment.Bottom;
                            break;
                        }
                    }
                }
            }
        }
    }
}
