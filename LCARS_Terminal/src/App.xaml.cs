using System.Globalization;
using System.Windows;

namespace LCARS_Terminal
{
	/// <summary>
	/// Interaktionslogik für App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Sets up logging, localisation and the brushes before the main window is created.
		/// </summary>
		protected override void OnStartup(StartupEventArgs e)
		{
			// The file appender is configured in the program's App.config.
			log4net.Config.XmlConfigurator.Configure();
			Logger.Info("LCARS Terminal startet.");
			Localizer.Context = typeof(App);
			Localizer.Culture = CultureInfo.CurrentUICulture;
			LCARSBrush.Init();
			base.OnStartup(e);
		}
	}
}
