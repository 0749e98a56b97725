using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LCARS_Terminal
{
    /// <summary>
    /// Interaction logic for LCARSEnd.xaml
    /// </summary>
    public partial class LCARSEnd : UserControl
    {
        /// <summary>
        /// Ausrichtung des Balkenabschlusses.
        /// </summary>
        public enum EndAlignment
        {
            /// <summary>
            /// Östliche Ausrichtung.
            /// </summary>
            East = 0,
            /// <summary>
            /// Südliche Ausrichtung.
            /// </summary>
            South = 1,
            /// <summary>
            /// Westliche Ausrichtung.
            /// </summary>
            West = 2,
            /// <summary>
            /// Nördliche Ausrichtung.
            /// </summary>
            North = 3,
        };

        private EndAlignment alignment;

        private Brush singleBrush;

        /// <summary>
        /// Initialisiert eine neue Instanz der LCARSEnd Klasse.
        /// </summary>
        public LCARSEnd()
        {
            InitializeComponent();
            // The corner radius follows the size, so every resize has to rebuild it.
            SizeChanged += Event_SizeChanged;
        }

        /// <summary>
        /// Gibt die Ausrichtung des Balkenabschlusses wieder.
        /// </summary>
        [System.ComponentModel.Category("Eigene Eigenschaften")]
        public EndAlignment Alignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                updateCorners();
            }
        }

        /// <summary>
        /// Gibt den Pinsel wieder, mit dem der Balkenabschluss gefüllt wird.
        /// </summary>
        [System.ComponentModel.Category("Pinsel")]
        public Brush SingleBrush
        {
            get { return singleBrush; }
            set
            {
                singleBrush = value;
                border.Background = value;
            }
        }

        private void Event_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            updateCorners();
        }

        private void updateCorners() 
        {
            double radius = Math.Max(ActualHeight, ActualWidth) / 2;
            if (alignment == EndAlignment.North)
            {
                border.CornerRadius = new CornerRadius(radius, radius, 0, 0);
            }
            else if(alignment == EndAlignment.East)
            {
                border.CornerRadius = new CornerRadius(0, radius, radius, 0);
            }
            else if (alignment == EndAlignment.South)
            {
                border.CornerRadius = new CornerRadius(0, 0, radius, radius);
            }
            else if (alignment == EndAlignment.West)
            {
                border.CornerRadius = new CornerRadius(radius, 0, 0, radius);
            }
        }
    }
}
