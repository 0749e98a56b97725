using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace LCARS_Terminal
{
	/// <summary>
	/// Interaktionslogik für MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			Title = Localizer.Get("LogoText");

			bow.Text = Localizer.Get("Monitoring");
			// The first brush is applied at once; the timer only changes it later.
			bow.SingleBrush = LCARSBrush.Orange;
			bow.BrushList = new List<Brush> { LCARSBrush.Orange, LCARSBrush.Ocker, LCARSBrush.Beige };
			bow.InitTimer(new Random());
			end.SingleBrush = LCARSBrush.Violet;

			button.Text = Localizer.Get("Settings");
			button.PressedBrush = LCARSBrush.Yellow;
			button.BrushList = new List<Brush> { LCARSBrush.Blue, LCARSBrush.LightBlue, LCARSBrush.DarkViolet };
			tooltip.Text = Localizer.Get("Info");
			// The popup's text inherits this; the popup itself is drawn on black.
			TextElement.SetForeground(tooltip, LCARSBrush.Beige);

			graph.LineBrush = LCARSBrush.Gray66;
			graph.Columns = 10;
			graph.Rows = 4;
			graph.Lines = 1;
			graph.SetColor(0, ((SolidColorBrush)LCARSBrush.Orange).Color);

			slider.BarBrush = LCARSBrush.LightYellow;
			slider.LineBrush = LCARSBrush.Gray66;
			slider.NumberBrush = LCARSBrush.Beige;
			// A background makes the whole control take the mouse, not only the filled bar.
			slider.Background = LCARSBrush.Black;
			slider.ValueChanged += Slider_ValueChanged;
			slider.Value = 0.75;

			message.Text = Localizer.Get("Message");
			message.Foreground = LCARSBrush.Beige;
			scrollViewer.VerticalScrollBar = scrollBar;

			// No line brush: it would also fill the gripper, which covers the value bar.
			scale.BarBrush = LCARSBrush.Orange;
		}

		private void Slider_ValueChanged(object sender, EventArgs e)
		{
			scale.Value = slider.Value;
			graph.SetValue(0, slider.Value);
		}

		private void Button_Click(object sender, MouseButtonEventArgs e)
		{
			button.IsChecked = !button.IsChecked;
			tooltip.IsOpen = true;
		}

		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			graph.Resize();
		}
	}
}
