namespace LCARS_Terminal {
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Shapes;
    
    
    /// <summary>
    /// Pairs a drive's numbers (Size, Fill, Free), readiness, group and state with the labels,
    /// shapes, buttons and scale used to draw it, so one object carries both the data and its
    /// on-screen parts.
    /// </summary>
    public class DrvInfo {
        public bool Ready;
        
        public DriveGroup Group;
        
        public DriveState State;
        
        public long Size;
        
        public long Fill;
        
        public long Free;
        
        public string Name;
        
        public string Description;
        
        public Brush Brush;
        
        public Image Image;
        
        public Label LabelChart;
        
        public Label[] LabelScaleValue;
        
        public TextBlock TextScale;
        
        public Ellipse Circle;
        
        public Line[] Line;
        
        public Path Arc;
        
        public LCARSButton ButtonInfo;
        
        public LCARSButton ButtonScale;
        
        public LCARSScale Scale;
        
        /// <summary>
        /// Size and Free start at 1 and Fill at 0, so a new record describes a ready, normal drive
        /// whose single unit is entirely free until real values are assigned. The element fields
        /// stay null until set.
        /// </summary>
        public DrvInfo() {
            this.Ready = true;
            this.State = DriveState.Normal;
            this.Size = 1L;
            this.Fill = 0L;
            this.Free = 1L;
        }
    }
}
