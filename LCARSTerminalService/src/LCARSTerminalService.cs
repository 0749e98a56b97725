/*
 * Hosts a WCF service inside a Windows service so that a client can set the system clock. Main
 * hands the service object to ServiceBase.Run, which calls OnStart and OnStop. Each of those
 * reports a pending state to the service control manager through SetServiceStatus, logs an entry,
 * opens or closes the ServiceHost for ServiceImplementation, and then reports the final state.
 * ServiceImplementation turns a DateTime into a UTC SYSTEMTIME record and passes it to
 * SetSystemTime. ProjectInstaller registers the service under the same name the service uses at
 * run time.
 */
namespace LCARSTerminalService {
    public class LCARSTerminalService : global::System.ServiceProcess.ServiceBase {
        private global::System.ServiceModel.ServiceHost host;

        private global::System.ComponentModel.IContainer components;

        private global::System.Diagnostics.EventLog eventLog;

        public LCARSTerminalService() {
            this.components = new global::System.ComponentModel.Container();
            this.ServiceName = "LCARSTerminalService";
            // Writes to the Application log on the local machine (".") with the service name as
            // the source. Adding it to components lets Dispose release it.
            this.eventLog = new global::System.Diagnostics.EventLog("Application", ".", this.ServiceName);
            this.components.Add(this.eventLog);
        }

        protected override void Dispose(bool disposing) {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path where disposing is false.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens the WCF host for IServiceInterface; its endpoint comes from the App.config.
        /// </summary>
        protected override void OnStart(string[] args) {
            // Reporting START_PENDING before the host opens tells the service control manager that
            // startup is under way while the WCF host may still be slow to open.
            this.reportState(global::LCARSTerminalService.LCARSTerminalService.ServiceState.SERVICE_START_PENDING);
            this.eventLog.WriteEntry("LCARSTerminalService starting.");
            this.host = new global::System.ServiceModel.ServiceHost(typeof(global::LCARSTerminalService.ServiceImplementation));
            // If Open throws, the exception leaves OnStart and SERVICE_RUNNING is never reported.
            this.host.Open();
            this.reportState(global::LCARSTerminalService.LCARSTerminalService.ServiceState.SERVICE_RUNNING);
        }

        protected override void OnStop() {
            this.reportState(global::LCARSTerminalService.LCARSTerminalService.ServiceState.SERVICE_STOP_PENDING);
            this.eventLog.WriteEntry("LCARSTerminalService stopping.");
            // The host is null if OnStart never assigned it or a stop already ran. Clearing it
            // afterwards stops a second OnStop from closing the same host again.
            if (this.host != null) {
                this.host.Close();
                this.host = null;
            }
            this.reportState(global::LCARSTerminalService.LCARSTerminalService.ServiceState.SERVICE_STOPPED);
        }

        private void reportState(global::LCARSTerminalService.LCARSTerminalService.ServiceState state) {
            global::LCARSTerminalService.LCARSTerminalService.ServiceStatus serviceStatus = new global::LCARSTerminalService.LCARSTerminalService.ServiceStatus();
            serviceStatus.dwCurrentState = state;
            // The wait hint is in milliseconds, so 100000 gives the pending state 100 seconds
            // before the manager may judge the service unresponsive.
            serviceStatus.dwWaitHint = 100000;
            // ServiceHandle is the handle ServiceBase holds for this running service. The returned
            // bool is not checked.
            SetServiceStatus(this.ServiceHandle, ref serviceStatus);
        }

        [global::System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "SetServiceStatus", SetLastError = true)]
        private static extern bool SetServiceStatus(global::System.IntPtr handle, ref global::LCARSTerminalService.LCARSTerminalService.ServiceStatus serviceStatus);

        /// <summary>
        /// Marshalled by reference to SetServiceStatus, so field order and the 32-bit field widths
        /// follow the native status record of seven DWORDs and must not be changed.
        /// </summary>
        public struct ServiceStatus {
            public int dwServiceType;

            /// <summary>
            /// An int-backed enum keeps this field the same 32-bit width as the other DWORD fields.
            /// </summary>
            public global::LCARSTerminalService.LCARSTerminalService.ServiceState dwCurrentState;

            public int dwControlsAccepted;

            public int dwWin32ExitCode;

            public int dwServiceSpecificExitCode;

            public int dwCheckPoint;

            public int dwWaitHint;
        }

        /// <summary>
        /// The values are the native SERVICE_* state codes written into dwCurrentState. For
        /// example, SERVICE_RUNNING is sent as 4.
        /// </summary>
        public enum ServiceState {
            SERVICE_STOPPED = 1,

            SERVICE_START_PENDING = 2,

            SERVICE_STOP_PENDING = 3,

            SERVICE_RUNNING = 4,

            SERVICE_CONTINUE_PENDING = 5,

            SERVICE_PAUSE_PENDING = 6,

            SERVICE_PAUSED = 7,
        }
    }

    internal static class Program {
        private static void Main() {
            // Run blocks while the service is active and dispatches the start and stop requests to
            // the handlers above.
            global::System.ServiceProcess.ServiceBase.Run(new global::LCARSTerminalService.LCARSTerminalService());
        }
    }

    /// <summary>
    /// RunInstaller(true) is what lets installation tooling find and run this installer.
    /// </summary>
    [global::System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : global::System.Configuration.Install.Installer {
        private global::System.ComponentModel.IContainer components;

        private global::System.ServiceProcess.ServiceProcessInstaller LCARSTerminalServiceProcessInstaller;

        private global::System.ServiceProcess.ServiceInstaller LCARSTerminalServiceInstaller;

        /// <summary>
        /// Setting the clock needs the LocalSystem account; the service starts with Windows.
        /// </summary>
        public ProjectInstaller() {
            this.components = new global::System.ComponentModel.Container();
            this.LCARSTerminalServiceProcessInstaller = new global::System.ServiceProcess.ServiceProcessInstaller();
            this.LCARSTerminalServiceProcessInstaller.Account = global::System.ServiceProcess.ServiceAccount.LocalSystem;
            this.LCARSTerminalServiceInstaller = new global::System.ServiceProcess.ServiceInstaller();
            // This must match the ServiceName set in the service constructor, or the registered
            // entry and the running service would carry different names.
            this.LCARSTerminalServiceInstaller.ServiceName = "LCARSTerminalService";
            this.LCARSTerminalServiceInstaller.StartType = global::System.ServiceProcess.ServiceStartMode.Automatic;
            // Both installers are needed. The process installer sets the account, and the service
            // installer sets the name and start mode.
            this.Installers.AddRange(new global::System.Configuration.Install.Installer[] {
                        this.LCARSTerminalServiceProcessInstaller,
                        this.LCARSTerminalServiceInstaller});
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Runs inside the service, so a caller without rights can have the system clock set.
    /// </summary>
    public class ServiceImplementation : global::LCARS_Terminal.IServiceInterface {
        /// <summary>
        /// Field order follows the native SYSTEMTIME record.
        /// </summary>
        private struct SystemTime {
            public ushort wYear;

            public ushort wMonth;

            public ushort wDayOfWeek;

            public ushort wDay;

            public ushort wHour;

            public ushort wMinute;

            public ushort wSecond;

            public ushort wMilliseconds;
        }

        /// <summary>
        /// SetLastError makes the native error code available to Marshal.GetLastWin32Error after a
        /// failed call.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        private static extern bool SetSystemTime(ref global::LCARSTerminalService.ServiceImplementation.SystemTime systemTime);

        /// <summary>
        /// SetSystemTime takes UTC, so a local or unspecified timestamp is converted first.
        /// </summary>
        public void SetDateTime(global::System.DateTime timestamp) {
            // A DateTime with Utc kind passes through unchanged. For example, at UTC+2 a local
            // 14:30 becomes 12:30 UTC.
            global::System.DateTime utc = timestamp.ToUniversalTime();
            global::LCARSTerminalService.ServiceImplementation.SystemTime systemTime = new global::LCARSTerminalService.ServiceImplementation.SystemTime();
            systemTime.wYear = (ushort)utc.Year;
            systemTime.wMonth = (ushort)utc.Month;
            // DayOfWeek numbers Sunday as 0 through Saturday as 6, and the cast keeps that
            // numbering.
            systemTime.wDayOfWeek = (ushort)utc.DayOfWeek;
            systemTime.wDay = (ushort)utc.Day;
            systemTime.wHour = (ushort)utc.Hour;
            systemTime.wMinute = (ushort)utc.Minute;
            systemTime.wSecond = (ushort)utc.Second;
            // Each DateTime part fits in a ushort, since the year is at most 9999 and milliseconds
            // run from 0 to 999.
            systemTime.wMilliseconds = (ushort)utc.Millisecond;
            if (!SetSystemTime(ref systemTime)) {
                // The error code is read straight after the failed call, before any other interop
                // can overwrite it, and it is wrapped with its system message.
                throw new global::System.ComponentModel.Win32Exception(global::System.Runtime.InteropServices.Marshal.GetLastWin32Error());
            }
        }
    }
}
