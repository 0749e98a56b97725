namespace LCARSTerminalService {
    public class LCARSTerminalService : global::System.ServiceProcess.ServiceBase {
        private global::System.ServiceModel.ServiceHost host;

        private global::System.ComponentModel.IContainer components;

        private global::System.Diagnostics.EventLog eventLog;

        /// <summary>
        /// SetLastError lets a failed call be followed by Marshal.GetLastWin32Error, since the
        /// return value only signals failure.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("advapi32.dll", EntryPoint = "SetServiceStatus", SetLastError = true)]
        private static extern bool SetServiceStatus(global::System.IntPtr handle, ref global::LCARSTerminalService.LCARSTerminalService.ServiceStatus serviceStatus);

        /// <summary>
        /// Marshalled by reference to SetServiceStatus, so field order follows the native status
        /// record and must not be rearranged.
        /// </summary>
        public struct ServiceStatus {
            public long dwServiceType;

            public global::LCARSTerminalService.LCARSTerminalService.ServiceState dwCurrentState;

            public long dwControlsAccepted;

            public long dwWin32ExitCode;

            public long dwServiceSpecificExitCode;

            public long dwCheckPoint;

            public long dwWaitHint;
        }

        /// <summary>
        /// Values equal the Win32 service state codes the service manager expects, so they must not
        /// be renumbered.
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
            global::System.ServiceProcess.ServiceBase.Run(new global::LCARSTerminalService.LCARSTerminalService());
        }
    }

    /// <summary>
    /// RunInstaller(true) lets installation tools find and run this installer from the assembly.
    /// </summary>
    [global::System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : global::System.Configuration.Install.Installer {
        private global::System.ComponentModel.IContainer components;

        private global::System.ServiceProcess.ServiceProcessInstaller LCARSTerminalServiceProcessInstaller;

        private global::System.ServiceProcess.ServiceInstaller LCARSTerminalServiceInstaller;
    }
}
