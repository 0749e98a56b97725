/*
 * Runs the service in a separate AppDomain that reads the service's own config, calls it over its
 * configured TCP endpoint and compares the recorded Win32 calls, then checks the installer's name,
 * start mode and account.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceProcess;
using LCARS_Terminal;
using Xunit;

namespace LCARSTerminal.Tests
{
	/// <summary>
	/// The service's own OnStart and OnStop, run in an AppDomain that reads the service's App.config.
	/// </summary>
	public class StartableService : LCARSTerminalService.LCARSTerminalService
	{
		/// <summary>
		/// Exposes the protected start and stop handlers; new hides the inherited Stop so the test
		/// reaches OnStop directly.
		/// </summary>
		public void Start() { OnStart(new string[0]); }
		public new void Stop() { OnStop(); }
	}

	public class ServiceTests
	{
		private static readonly string ServiceExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LCARSTerminalService.exe");

		[Fact]
		public void ServiceSetsTheClockInUtcBetweenStartAndStop()
		{
			var record = Path.GetTempFileName();
			// Environment variables are process-wide, so the service in the new domain sees this
			// path and records its calls there.
			Environment.SetEnvironmentVariable("LCARS_WIN32_RECORD", record);
			var domain = AppDomain.CreateDomain("service", null, new AppDomainSetup {
				ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
				ConfigurationFile = ServiceExe + ".config"
			});
			try
			{
				// The instance lives in the new domain and is reached through a proxy, so it reads
				// the service's config file.
				var service = (StartableService)domain.CreateInstanceAndUnwrap(typeof(StartableService).Assembly.FullName, typeof(StartableService).FullName);
				service.Start();
				var endpoint = ServiceModelSectionGroup.GetSectionGroup(ConfigurationManager.OpenExeConfiguration(ServiceExe)).Services.Services[0].Endpoints[0];
				Assert.Equal("netTcpBinding", endpoint.Binding);
				var local = new DateTime(2026, 7, 1, 14, 30, 15, 250, DateTimeKind.Local);
				var factory = new ChannelFactory<IServiceInterface>(new NetTcpBinding(), new EndpointAddress(endpoint.Address));
				var channel = factory.CreateChannel();
				channel.SetDateTime(local);
				channel.SetDateTime(new DateTime(2027, 1, 2, 3, 4, 5, 6, DateTimeKind.Utc));
				factory.Close();
				service.Stop();
				// Two status calls on start, each time in UTC, two on stop: a local 14:30:15.250
				// in UTC+2 records 12:30:15.250Z, a UTC value passes unchanged.
				Assert.Equal(new[] {
					"SetServiceStatus 2",
					"SetServiceStatus 4",
					"SetSystemTime " + local.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
					"SetSystemTime 2027-01-02T03:04:05.006Z",
					"SetServiceStatus 3",
					"SetServiceStatus 1" }, File.ReadAllLines(record));
			}
			finally
			{
				Environment.SetEnvironmentVariable("LCARS_WIN32_RECORD", null);
				AppDomain.Unload(domain);
				File.Delete(record);
			}
		}

		[Fact]
		public void InstallerRunsTheServiceByItsOwnNameAsLocalSystem()
		{
			var installer = new LCARSTerminalService.ProjectInstaller();
			// Single fails unless exactly one installer of each kind is present.
			var serviceInstaller = installer.Installers.OfType<ServiceInstaller>().Single();
			Assert.Equal(new LCARSTerminalService.LCARSTerminalService().ServiceName, serviceInstaller.ServiceName);
			Assert.Equal(ServiceStartMode.Automatic, serviceInstaller.StartType);
			Assert.Equal(ServiceAccount.LocalSystem, installer.Installers.OfType<ServiceProcessInstaller>().Single().Account);
		}
	}
}
