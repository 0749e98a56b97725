using System;
using System.Collections.Generic;
using System.Windows;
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
			bow.BrushList = new List<Brush> { LCARSBrush.Orange, LCARSBrush.Ocker, LCARSBrush.Beige };
			bow.InitTimer(new Random());
			end.SingleBrush = LCARSBrush.Violet;

			button.Text = Localizer.Get("Settings");
			button.PressedBrush = LCARSBrush.Yellow;
			button.BrushList = new List<Brush> { LCARSBrush.Blue, LCARSBrush.LightBlue, LCARSBrush.DarkViolet };
			tooltip.Text = Localizer.Get("Info");

			graph.LineBrush = LCARSBrush.Gray66;
			graph.Columns = 10;
			graph.Rows = 4;
			graph.Lines = 1;
			graph.SetColor(0, ((SolidColorBrush)LCARSBrush.Orange).Color);

			slider.BarBrush = LCARSBrush.LightYellow;
			slider.LineBrush = LCARSBrush.Gray66;
			slider.NumberBrush = LCARSBrush.Beige;
			slider.ValueChanged += Slider_ValueChanged;

			message.Text = Localizer.Get("Message");
			message.Foreground = LCARSBrush.Beige;
			scrollViewer.VerticalScrollBar = scrollBar;

			scale.BarBrush = LCARSBrush.Orange;
			scale.LineBrush = LCARSBrush.Gray66;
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
