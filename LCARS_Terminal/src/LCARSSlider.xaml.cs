/*
 * Implements a vertical fill slider. Its Value is clamped to the range 0 to 1 and is drawn as the
 * star-height split between the two rows of gridValue. Dragging with the left mouse button and
 * turning the mouse wheel both set Value, and ValueChanged fires only when the clamped value
 * actually changes. The brush properties are kept in fields and applied to the bar, border, scale
 * rectangles and labels only while the slider is enabled. The IsEnabled setter switches all of
 * these between the stored brushes and grays.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Media.Effects;


namespace LCARS_Terminal
{
	/// <summary>
	/// Interaktionslogik für LCARSSlider.xaml
	/// </summary>
	public partial class LCARSSlider : UserControl
	{
		/// <summary>
		/// True from a left-button press until the button is released or the mouse leaves, and only
		/// then does movement change Value.
		/// </summary>
		private bool dragging;
		private double fill;
		private Brush barBrush;
		private Brush disabledBrush;
		private Brush lineBrush;
		private Brush numberBrush;
		System.Windows.Media.Color gray33;
		System.Windows.Media.Color gray66;
		LinearGradientBrush disabledBar;
		
		public event EventHandler ValueChanged;

		public LCARSSlider()
		{
			InitializeComponent();
			// A disabled slider is drawn in grays: the bar as a gradient, the lines in one tone.
			gray33 = System.Windows.Media.Color.FromRgb(0x33, 0x33, 0x33);
			gray66 = System.Windows.Media.Color.FromRgb(0x66, 0x66, 0x66);
			disabledBar = new LinearGradientBrush(gray66, gray33, 90.0);
			disabledBrush = new SolidColorBrush(gray66);
		}
		
		[Category("Pinsel")]
		public Brush BarBrush
		{
			get
			{
				return barBrush;
			}
			
			set
			{
				barBrush = value;
				
				if (IsEnabled)
				{
					barGradient.Fill = barBrush;
				}
			}
		}
		
		/// <summary>
		/// This hides the base property rather than overriding it, so the recoloring runs only when
		/// IsEnabled is set through an LCARSSlider reference.
		/// </summary>
		public new bool IsEnabled
		{
			get
			{
				return base.IsEnabled;
			}

			set
			{
				base.IsEnabled = value;
				barGradient.Fill = (value ? barBrush : disabledBar);
				border.BorderBrush = (value ? lineBrush : disabledBrush);
				foreach (UIElement element in gridScale.Children)
				{
					if (element is Rectangle)
					{
						((Rectangle)element).Fill = (value ? lineBrush : disabledBrush);
						
					}
					if (element is Label)
					{
						((Label)element).Foreground = (value ? numberBrush : disabledBrush);	
					}
				}
			}
		}
		
		[Category("Pinsel")]
		public Brush LineBrush
		{
			get
			{
				return lineBrush;
			}
			
			set
			{
				lineBrush = value;
				
				if (IsEnabled)
				{
					border.BorderBrush = lineBrush;
					
					foreach (UIElement element in gridScale.Children)
					{
						if (element is Rectangle)
						{
							((Rectangle)element).Fill = lineBrush;
						}
					}
				}
			}
		}
		
		[Category("Pinsel")]
		public Brush NumberBrush
		{
			get
			{
				return numberBrush;
			}
			
			set
			{
				numberBrush = value;
				if (IsEnabled)
				{
					foreach (UIElement element in gridScale.Children)
					{
						if (element is Label)
						{
							((Label)element).Foreground = numberBrush;	
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// DefaultValue is only designer metadata, so the backing field starts at 0.
		/// </summary>
		[DefaultValue(0.75), Category("Eigene Eigenschaften")]
		public double Value
		{
			get
			{
				return fill;
			}
			
			set
			{
				double oldValue = fill;
				if (value < 0)
				{
					fill = 0;
				}
				else if (value > 1)
				{
					fill = 1;
				}
				else
				{
					fill = value;
				}
				
				// The comparison is made after clamping, so setting 1.5 when the value is already
				// 1 raises no event.
				if (!fill.Equals(oldValue))
				{
					// For example, a fill of 0.75 gives the top row 0.25* and the bottom row
					// 0.75*, so the lower three quarters appear filled.
					gridValue.RowDefinitions[0].Height = new GridLength(1 - fill, GridUnitType.Star);
					gridValue.RowDefinitions[1].Height = new GridLength(fill, GridUnitType.Star);
					if (ValueChanged != null)
					{
						ValueChanged(this, new EventArgs());
					}
				}
			}
		}
		
		private void updateSlider(Point point)
		{
			if (!dragging)
			{
				return;
			}

			// Y is measured from the top, so with a height of 200 a point at Y 50 gives 0.75.
			// Points above or below the control are clamped by Value.
			Value = 1 - point.Y / this.ActualHeight;
		}
		
		private void UserControl_MouseLeave(object sender, MouseEventArgs e)
		{
			dragging = false;
		}
		
		private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			dragging = true;
			updateSlider(e.GetPosition(this));
		}

		private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			dragging = false;
		}
		
		private void UserControl_MouseMove(object sender, MouseEventArgs e)
		{
			updateSlider(e.GetPosition(this));
		}
		
		private void UserControl_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			double newValue = Value;
			// Mouse.MouseWheelDeltaForOneLine is 120, so one notch with a Delta of 120 lowers
			// Value by 0.01, and the opposite rotation raises it by 0.01.
			newValue -= e.Delta / (double)Mouse.MouseWheelDeltaForOneLine / 100d;
			
			if (newValue > 1)
			{
				newValue = 1;
			}
			if (newValue < 0)
			{
				newValue = 0;
			}			
			Value = newValue;
		}
	}
}
