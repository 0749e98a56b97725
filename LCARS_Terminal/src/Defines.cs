/*
 * Shared definitions for the terminal: enums for sections, drives, programs, exit modes, sounds,
 * alarms, log levels and file formats. Plain data classes and structs pair stored values, such as
 * names, paths and dates, with the WPF controls that show them. The settings struct collects
 * captions, upper-case switches, window geometry and feature flags in one value. Win32 interop
 * layouts and a WCF contract for setting the clock remotely sit alongside them.
 */
namespace LCARS_Terminal {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Media;
    using System.ServiceModel;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    using System.Runtime.InteropServices;
   
    #region Enums

    public enum GenericSection {
        None,
        Settings,
        Exit,
        Caption,
        Volume,
        DateTime,
        Current
    }

    public enum CheckerPosition {
        None,
        Left,
        Right
    }
    #endregion

    #region Structures
     /// <summary>
     /// Holds one double per named element plus an overall State; the fields are public and start
     /// at zero.
     /// </summary>
     public class DisplayTransition {
        public double State;
        public double btnVerlauf;
        public double gridAbout;
        public double gridConfig;
        public double gridConfigSection;
        public double gridCounter;
        public double gridDriveChart;
        public double gridKonsole;
        public double gridKonsoleHeader;
        public double gridLogo;
        public double gridModeList;
        public double gridMsg;
        public double gridOmega;
        public double gridPrograms;
        public double gridSystem;
        public double gridToDo;
        public double imgLogo;
        public double lblLogo;
        public double scaleDrives;
        public double spSickbay;
        public double svDrives;
    };

    /// <summary>
    /// Pairs the current entry and group with the new ones, so a change can be applied from the old
    /// position to the new position.
    /// </summary>
    public struct ConfigIndex {
        public int CurEntry;
        public int CurGroup;
        public int NewEntry;
        public int NewGroup;
    };

    /// <summary>
    /// SETTINGS is a struct, so assigning or passing it copies every field; edits to a copy never
    /// reach the original.
    /// </summary>
    public struct SETTINGS {
        public string LogoText;
        public string LogoCapt;
        public string DriveCapt;
        public string ProgCapt;
        public string CtrlCapt;
        public string SickbayCapt;
        public string ToDoCapt;
        public string CounterCapt;
        public string OmegaCapt;
        public string ConfigCapt;
        // bool
        public bool ProgUpCase;
        public bool CtrlUpCase;
        public bool DrivesUpCase;
        public bool SickbayUpCase;
        public bool MessageUpCase;
        public bool TerminUpCase;
        public bool ToDoUpCase;
        public bool CounterUpCase;
        public int InfoTimeOut;
        public Buttons InfoTarget;
        // misc
        public Rect FormSize;
        public string FormState;
        public int AlarmStep;
        public int AlarmMax;
        public bool AlarmActivate;
        public bool do3DEffect;
        public bool doOmega;
        public bool doAcceleration;
        public bool doTermine;
        public bool doWMIGraphs;
        public Buttons DisplayMode;
        public string Language;
        public ProgramTrim ProgramTrim;
        public ProgramModes ProgramMode;
        public int StardateDigits;
        /// <summary>
        /// This is an array field, so copies of SETTINGS share the same array instance.
        /// </summary>
        public ExitDialogMode[] ExitDialogModes;
        public DriveSection DriveSection;
        public bool ScaleValues;
        public DrivePopupModes DrivePopupMode;
        public int CrashPID;
    }

    #region Drives
    /// <summary>
    /// Field order and the fixed 260- and 80-character string buffers follow the Win32 SHFILEINFO
    /// layout, so the struct can be marshalled directly to and from the shell call.
    /// </summary>
    internal struct SHFILEINFO {
        public IntPtr IconPtr;
        public int IconIdx;
        public uint Attributes;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string DisplayName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string TypeName;
    };

    /// <summary>
    /// The uint base and the 0 and 1 values keep the enum usable as a raw native flag value.
    /// </summary>
    public enum IconSize : uint {
        Large = 0,
        Small = 1
    }

    public enum DrivePopupModes {
        Always,
        Active,
        Drives
    }

    /// <summary>
    /// Explicit values 0 to 3 keep the groups stable as integers even if members are reordered.
    /// </summary>
    public enum DriveGroup {
        GroupTop = 0,
        GroupBottom = 1,
        GroupLeft = 2,
        GroupRight = 3
    }

    /// <summary>
    /// After Summe come seven drive kinds, first in an Aktiv block and then in an Inaktiv block in
    /// the same order, so each Inaktiv member sits seven values after its Aktiv counterpart.
    /// </summary>
    public enum DriveState {
        Summe,
        AktivUnknown,
        AktivNoRoot,
        AktivRemovable,
        AktivFixed,
        AktivNetwork,
        AktivOptical,
        AktivRam,
        InaktivUnknown,
        InaktivNoRoot,
        InaktivRemovable,
        InaktivFixed,
        InaktivNetwork,
        InaktivOptical,
        InaktivRam,
        Normal,
    }

    public enum DriveSection {
        None,
        Chart,
        Scale,
    }

    
    #endregion
    #region Programs
    public enum ProgramModes {
        Pages,
        Columns,
        Auto,
    }

    public enum ProgramTrim {
        All,
        Explorer,
        None
    }

    public enum ProgramType {
        Shortcut,
        Separator,
    }
    #endregion
    #region General
    public enum ExitDialogMode {
        Confirm,
        Delay,
        Direct
    }

    public enum Buttons {
    }

    public enum Sounds {
        Alarm,
        Click,
        Display,
        Modified,
        ScrollStart,
        ScrollStop,
        Start
    }
    #endregion
    #region Counter
    /// <summary>
    /// Counter mixes stored data (Name, Path, Workdir, Value) with the labels and reset button that
    /// display it.
    /// </summary>
    public class Counter {
        public string Name;
        public string Path;
        public string Workdir;
        public WindowState WindowState;
        public bool AsAdmin;
        public DateTime Value;
        public Label LblName;
        public Label LblDate;
        public Label LblYears;
        public Label LblMonths;
        public Label LblDays;
        public Label LblWeeks;
        public LCARSButton BtnReset;
    }

    public class CounterGroup {
        public string Name;
        public Brush Brush;
        public LCARSButton BtnName;
        public Label LblCount;
        public LCARSEnd End;
        public List<Counter> CounterList;
    }
    #endregion
    #region ToDo
    /// <summary>
    /// MESSAGE is a value type; Buttons uses the WPF MessageBoxButton choices and IsTermin
    /// separates appointment messages from others.
    /// </summary>
    public struct MESSAGE {
        public Brush Brush;
        public MessageBoxButton Buttons;
        public int Delay;
        public bool IsTermin;
        public string Title;
        public string Text;
    };

    #endregion
    #region WMIValues
    public class WMIValues {
        public double CpuUsage;
        public double CpuKernel;
        public double MemUsage;
        public double FileRead;
        public double FileWrite;
        public double NetworkRead;
        public double NetworkWrite;
    }
    #endregion

    /// <summary>
    /// Values are single bits, so directions combine: Left | Up is 3 and Right | Down is 12; None
    /// is 0 and has no bit.
    /// </summary>
    [Flags]
    public enum ScrollDirection {
        None = 0,
        Left = 1,
        Up = 2,
        Right = 4,
        Down = 8,
    }

     // Dateiinfo
    [Flags]
    public enum PathType {
        Undefined = 0,
        File = 1,
        Directory = 2,
        Path = 4,
    }

    // Fensterdaten beim Start
    public class StartInfo {
        public Rect bounds;
        public System.Diagnostics.ProcessStartInfo data;
    };

    /// <summary>
    /// Action is the requested ExitMode and HibernateEnabled records whether hibernation is
    /// offered.
    /// </summary>
    public class ShutdownOptions {
        public ExitMode Action;
        public bool HibernateEnabled;
    }

    /// <summary>
    /// Lists leaving only the terminal, restarting it, the system power and session actions, and a
    /// Terminated state.
    /// </summary>
    public enum ExitMode {
        None,
        ExitTerminal,
        RestartTerminal,
        Shutdown,
        Reboot,
        Logoff,
        SwitchUser,
        Standby,
        Hibernate,
        Terminated
    }

    // Laufzeitfortschritt
    public enum ThreadStates {
        None,
        Busy,
        Locked
    }

    // Programm
    public class Program {
        public string Name;
        public string Path;
        public string Workdir;
        public string IconPath;
        public WindowState WindowState;
        public bool AsAdmin;
        public Brush ColorBrush;
        public Grid Grid;
        public Image Icon;
        public Label Label;
        public ProgramType Type;
    };

    // Modus
    public struct ModeButton {
        public Buttons Button;
        public bool IsEnabled;
    };

    /// <summary>
    /// Path is an IntPtr, not a string, and ManualPath holds a separate text path; Circle and Line
    /// are WPF shapes.
    /// </summary>
    public struct SYSTSTRG {
        public string Name;
        public string IconStr;
        public string ManualPath;
        public IntPtr Path;
        public Image Icon;
        public Label Label;
        public Ellipse Circle;
        public Line Line;
    };

    // Zeitpunkt
    public enum TerminInterval {
        Once,
        Daily,
        Weekly,
        Monthly,
        Yearly,
    }

    public enum TerminType {
        Message,
        Program
    }

    // ToDo
    public class ToDo {
    }

    public class ToDoGroup {
        public string Name;
        public Brush Brush;
        public LCARSButton BtnName;
        public Label LblCount;
        public System.Windows.Shapes.Rectangle Rect;
        public List<ToDo> ToDoList;
    }

    public enum AlarmStates {
        None,
        Msg,
        Termin,
    }

    // LogFile
    public enum LogLevel {
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
    }

    public enum FileState {
        None,
        Classic,
        XML,
        Auto
    }

    /// <summary>
    /// Layout constants in WPF device-independent units.
    /// </summary>
    public class Defines {
        public const double Space = 6.0;
        public const double DriveLine = 2.0;
        public const double ListFade = 16.0;
        public const double LineHeight = 18.0;
    }
    #endregion
   
    // ServiceContract -> WCF - Windows Communication Foundation - Remote Procedure Call
    [ServiceContract]
    public interface IServiceInterface {
        [OperationContract]
        void SetDateTime(System.DateTime timestamp);
    }
}
