/*
 * RestartOptions lists session and power actions, and the sequential, byte-packed structs mirror
 * the Win32 LUID and token privilege layouts.
 */
namespace Org.Mentalis.Utilities {
    using System.Security.Permissions;
    using Microsoft.Win32;
    using Org.Mentalis.Utilities;
    using System.Runtime.InteropServices;

    #region enumerations
    /// <summary>
    /// LogOff, ShutDown, Reboot and PowerOff use the ExitWindowsEx flag values 0, 1, 2 and 8;
    /// Suspend and Hibernate are negative and outside those flags.
    /// </summary>
    public enum RestartOptions {
        LogOff   = 0,
        PowerOff = 8,
        Reboot   = 2,
        ShutDown = 1,
        Suspend =  -1,
        Hibernate = -2,
    }
    #endregion

    #region structures
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Luid {
        public int LowPart;
        public int HighPart;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LuidAndAttributes {
        public Luid pLuid;
        public int Attributes;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TokenPrivileges {
        public int PrivilegeCount;
        public LuidAndAttributes Privileges;
    }
    #endregion
}
