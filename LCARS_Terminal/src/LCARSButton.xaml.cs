using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace LCARS_Terminal {
	public partial class LCARSButton: UserControl {
		/// <summary>
		/// Static and shared by every button; it is created by whichever of the constructor or the
		/// tick handler runs first.
		/// </summary>
		static Random random;
		/// <summary>
		/// One timer drives the colour cycling, created by the first button constructed; every
		/// button wires its own Tick handler to it.
		/// </summary>
		static System.Windows.Forms.Timer brushTimer;
		/// <summary>
		/// How many buttons have a brush list; the shared timer runs while any has one.
		/// </summary>
		static int cyclingButtons;
		bool cycling;

		bool isChecked;

		//The following fields are used by the brushTimer_Tick() method to inhibit that changes are made to the
		//LCARSButton, that lead to effects, that are the same as made by the next call of the
		//LCARSButton.OnRender() method:
		bool isPressed;
		/// <summary>
		/// These three snapshots are written at the end of updateBorder and compared in the tick,
		/// so a state change that has not yet been redrawn triggers exactly one refresh.
		/// </summary>
		bool lastEnabled;
		bool lastMouseOver;
		bool lastPressed;
		/// <summary>
		/// Darf der Inhalt den Platz der abgerundeten Ecken nutzen?
		/// </summary>
		bool useCornerSpace;
		int colorIndex;
		/// <summary>
		/// Timestamp in DateTime ticks (100 ns) after which the next random colour is picked; zero
		/// forces a pick on the first tick.
		/// </summary>
		long nextChange;

		/// <summary>
		/// Der Abstand vom Inhalt zum Rand des Steuerelements in Pixeln.
		/// </summary>
		double contentPadding;

		/// <summary>
		/// Der Pinsel zum Ausfüllen des Steuerelements, wenn es deaktiviert ist.
		/// Wird, wenn null, nicht gerendert.
		/// </summary>
		Brush disabledBrush;

		/// <summary>
		/// Der Pinsel zum Ausfüllen des Steuerelements unter dem Mauszeiger.
		/// Wird, wenn null, nicht gerendert.
		/// </summary>
		Brush hoverBrush;

		/// <summary>
		/// Der Pinsel zum Ausfüllen des Steuerelements, wenn eine Maustaste gedrückt wurde.
		/// Wird, wenn null, keine Pinsel genutzt.
		/// </summary>
		Brush pressedBrush;

		/// <summary>
		/// Der Pinsel zum Ausfüllen des Steuerelements, wenn es nicht deaktiviert ist.
		/// Wird, wenn null, nicht gerendert.
		/// </summary>
		Brush singleBrush;

		/// <summary>
		/// Der Pinsel zum Ausfüllen des Steuerelements (privat für Timer)).
		/// </summary>
		Brush timerBrush;

		/// <summary>
		/// Auf welcher Seite die Markierung dieses Steuerelements angezeigt wird.
		/// </summary>
		CheckerPosition checkerPosition;

		/// <summary>
		/// Oberstes Fensterelement.
		/// </summary>
		FrameworkElement topLevelParent;

		/// <summary>
		/// Die Liste mit Timer-Pinseln.
		/// </summary>
		List<Brush> brushList;

		/// <summary>
		/// Die Formpunkte. Ist Null, wenn das Steuerelement mit dem normalen LCARS-Quadranten gerendert wird.
		/// </summary>
		PointCollection points;

		/// <summary>
		/// Pinsel-Timer.
		/// </summary>
		/// <param name="sender">Der auslösende Timer.</param>
		/// <param name="e">Ereignisargumente.</param>
		void brushTimer_Tick(object sender, EventArgs e) {
			// Any failure is rethrown on the dispatcher thread after logging, so it surfaces as an
			// unhandled application error instead of being lost inside the timer.
			try {
				bool update = false;
				//Change Color:
				if (DateTime.Now.Ticks>nextChange) {
					if (random==null) {
						random=new Random();
					}
					// With no brush list the timer colour falls back to the single brush, so
					// clearing the list restores the plain fill on the next update.
					if (brushList!=null&&brushList.Count>0) {
						colorIndex=random.Next(brushList.Count);
						timerBrush=brushList[colorIndex];
					} else {
						timerBrush=singleBrush;
					}
					update=true;
					// Milliseconds times 10000 gives ticks: the delay is 5000 + 0..24999 ms, e.g.
					// a draw of 10000 gives 15000 ms, i.e. 150,000,000 ticks, so the colour holds
					// 5 to 30 seconds.
					nextChange=DateTime.Now.Ticks+((5000+random.Next(25000))*TimeSpan.TicksPerMillisecond);
				}
				//Update:
				if (lastEnabled!=this.IsEnabled||lastMouseOver!=this.IsMouseOver||lastPressed!=isPressed) {
					update=true;
				}
				if (update) {
					updateBorder();
				}
			} catch (Exception ex) {
				Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, new DispatcherOperationCallback(delegate(object arg) {
					Exception ex1=arg as Exception;
					string mess="Error in timer.";
					Logger.Exception(ex1, mess);
					throw new Exception(mess, ex1);
				}), ex);
			}
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public LCARSButton() {
			InitializeComponent();
			if (random==null) {
				random=new Random();
			}
			// Only the first constructor creates the timer; it starts stopped, since no button
			// has a list yet.
			if (brushTimer==null) {
				brushTimer=new System.Windows.Forms.Timer();
				// The Windows Forms timer fires on the UI thread every 1.5 seconds, so
				// updateBorder may touch the visuals directly.
				brushTimer.Interval=1500;
				updateTimer();
			}
			brushTimer.Tick+=new EventHandler(brushTimer_Tick);
		}

		/// <summary>
		/// Aktualisiert den Brushtimer.
		/// </summary>
		void updateTimer() {
			// Guards calls that come before the static timer exists.
			if (brushTimer==null) {
				return;
			}
			if (cycling!=(brushList!=null&&brushList.Count>0)) {
				cycling=!cycling;
				cyclingButtons+=cycling?1:-1;
			}
			if (cyclingButtons>0) {
				brushTimer.Start();
			} else {
				brushTimer.Stop();
			}
		}

		/// <summary>
		/// Die Liste mit Pinseln, zwischen denen zufällig gewechselt wird.
		/// </summary>
		#region BrushList
		[System.ComponentModel.Category("Pinsel")]
		public List<Brush> BrushList {
			set {
				brushList=value;
				updateTimer();
				// Called with a null event argument so a newly set list shows a colour at once,
				// provided the next change time has passed.
				brushTimer_Tick(this, null);
			}
			get {
				return brushList;
			}
		}
		#endregion

		/// <summary>
		/// Der Abstand vom Inhalt zum Rand des Steuerelements in Pixeln.
		/// </summary>
		#region ContentPadding
		/// <summary>
		/// Der Abstand vom Inhalt zum Rand des Steuerelements in Pixeln.
		/// </summary>
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		[System.ComponentModel.DefaultValueAttribute(6)]
		public double ContentPadding {
			set {
				contentPadding=value;
				createContentMargin();
			}
			get {
				return contentPadding;
			}
		}
		#endregion

		/// <summary>
		/// Berechnet die Abstände für den Inhalt.
		/// </summary>
		void createContentMargin() {
			Thickness margin=new Thickness();
			// Top and bottom margins shrink with the font size to offset the label's internal
			// spacing, e.g. padding 6 and FontSize 17 give 6 - 4 = 2; large fonts can make this
			// negative.
			margin.Top=contentPadding-Math.Round(FontSize/4.25, MidpointRounding.AwayFromZero);
			double dMargin=contentPadding;
			if (!useCornerSpace) {
				// Unless corner space is allowed, each side is pushed inward to at least the
				// larger corner radius on that side, e.g. padding 6 and radii 20 and 10 give a
				// left margin of 20.
				dMargin=Math.Max(contentPadding, Math.Max(dMargin, Math.Max(CornerRadius.TopLeft, CornerRadius.BottomLeft)));
			}
			margin.Left=dMargin;
			dMargin=contentPadding;
			if (!useCornerSpace) {
				dMargin=Math.Max(contentPadding, Math.Max(dMargin, Math.Max(CornerRadius.TopRight, CornerRadius.BottomRight)));
			}
			margin.Right=dMargin;
			margin.Bottom=margin.Top;
			label.Margin=margin;

			//Image-Thickness:
			image.Margin=new Thickness(contentPadding);
		}

		#region CornerRadius
		/// <summary>
		/// Stored on the inner border, so the rounding and the content margins derived from it stay
		/// in step.
		/// </summary>
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public CornerRadius CornerRadius {
			get {
				return border.CornerRadius;
			}
			set {
				border.CornerRadius=value;
				createContentMargin();
			}
		}
		#endregion

		/// <summary>
		/// Pinsel zum Ausfüllen des Steuerelements, wenn es deaktiviert ist.
		/// Wird, wenn null, nicht gerendert.
		/// </summary>
		#region DisabledBrush
		[System.ComponentModel.Category("Pinsel")]
		public Brush DisabledBrush {
			get {
				return disabledBrush;
			}
			set {
				disabledBrush=value;
				updateBorder();
			}
		}
		#endregion

		/// <summary>
		/// Der Pinsel zum Ausfüllen des Steuerelements unter dem Mauszeiger.
		/// Wird, wenn null, nicht gerendert.
		/// </summary>
		#region HoverBrush
		[System.ComponentModel.Category("Pinsel")]
		public Brush HoverBrush {
			get {
				return hoverBrush;
			}
			set {
				hoverBrush=value;
				updateBorder();
			}
		}
		#endregion

		/// <summary>
		/// Schriftgröße für die Schrift im Steuerelement.
		/// </summary>
		#region FontSize
		public new double FontSize {
			set {
				base.FontSize=value;
				createContentMargin();
			}
			get {
				return base.FontSize;
			}
		}
		#endregion

		/// <summary>
		/// Horizontale Ausrichtung des Bildes.
		/// </summary>
		#region HorizontalImageAlignment
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public HorizontalAlignment HorizontalImageAlignment {
			get {
				return image.HorizontalAlignment;
			}
			set {
				image.HorizontalAlignment=value;
			}
		}
		#endregion

		/// <summary>
		/// Horizontale Ausrichtung der Beschriftung.
		/// </summary>
		/// <summary>
		/// Horizontale Ausrichtung der Beschriftung.
		/// </summary>
		#region HorizontalLabelAlignment
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public HorizontalAlignment HorizontalLabelAlignment {
			set {
				label.HorizontalContentAlignment=value;
				createContentMargin();
			}
			get {
				return label.HorizontalContentAlignment;
			}
		}
		#endregion

		/// <summary>
		/// Löst Render-Vorgänge für dieses Steuerelement aus.
		/// </summary>
		/// <param name="drawingContext">
		/// Der Zeichnungsinhalt, der in das Steuerelement gerendert werden soll.
		/// </param>
		protected override void OnRender(DrawingContext drawingContext) {
			updateBorder();
			base.OnRender(drawingContext);
		}

		/// <summary>
		/// Die Quelle des Bildes im Steuerelement.
		/// </summary>
		#region ImageSource
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public ImageSource ImageSource {
			get {
				return image.Source;
			}
			set {
				image.Source=value;
			}
		}
		#endregion

		/// <summary>
		/// Prüft, ob das Steuerelement aktuell auf dem Bildschirm angezeigt wird.
		/// </summary>
		/// <value>Wert, ob das Steuerelement aktuell auf dem Bildschirm angezeigt wird.</value>
		#region IsDisplayed
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public bool IsDisplayed {
			get {
				// A control not attached to any presentation source cannot be converted to screen
				// coordinates, so it is reported as not displayed.
				if (PresentationSource.FromVisual(this)==null) {
					return false;
				}

				//Mittelpunkt bestimmen:
				Point middle=new Point(ActualWidth/2, ActualHeight/2);
				//In Bildschirmkoordinaten umrechnen:
				middle=this.PointToScreen(middle);
				//In die Koordinaten des obersten Fensterelements umrechnen:
				middle=TopLevelParent.PointFromScreen(middle);
				//Den getroffenen Teil bestimmen:
				HitTestResult hitTest=VisualTreeHelper.HitTest(TopLevelParent, middle);
				// Only the centre point is tested: a control counts as displayed when it, or one
				// of its children, is the topmost hit there.
				bool middleHit=hitTest!=null&&(hitTest.VisualHit==this||this.IsAncestorOf(hitTest.VisualHit));
				//Zurückgeben:
				return middleHit;
			}
		}
		#endregion

		/// <summary>
		/// Auf welcher Seite die Markierung dieses Steuerelements angezeigt wird.
		/// </summary>
		#region CheckerPosition
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public CheckerPosition CheckerPosition {
			set {
				checkerPosition=value;
				//CheckerLeft:
				checkerLeft.Visibility=checkerPosition==CheckerPosition.Left?isChecked?Visibility.Visible:Visibility.Hidden:Visibility.Collapsed;
				//CheckerRight:
				checkerRight.Visibility=checkerPosition==CheckerPosition.Right?isChecked?Visibility.Visible:Visibility.Hidden:Visibility.Collapsed;
				//Quadrant-Aktualisierung:
				updateBorder();
			}
			get {
				return checkerPosition;
			}
		}
		#endregion

		/// <summary>
		/// Prüft, ob das Steuerelement markiert ist.
		/// </summary>
		/// <value>
		/// Wert, ob das Steuerelement markiert ist.
		/// </value>
		#region IsChecked
		/// <summary>
		/// Prüft, ob das Steuerelement markiert ist.
		/// </summary>
		/// <value>
		/// Wert, ob das Steuerelement markiert ist.
		/// </value>
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public bool IsChecked {
			set {
				isChecked=value;
				//CheckerLeft:
				checkerLeft.Visibility=checkerPosition==CheckerPosition.Left?isChecked?Visibility.Visible:Visibility.Hidden:Visibility.Collapsed;
				//CheckerRight:
				checkerRight.Visibility=checkerPosition==CheckerPosition.Right?isChecked?Visibility.Visible:Visibility.Hidden:Visibility.Collapsed;
				//Quadrant-Aktualisierung:
				updateBorder();
			}
			get {
				return isChecked;
			}
		}
		#endregion

		/// <summary>
		/// Wert, ob das Steuerelement gedrückt wird.
		/// </summary>
		#region IsPressed
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public bool IsPressed {
			get {
				return isPressed;
			}
			set {
				isPressed=value;
				updateBorder();
			}
		}
		#endregion

		/// <summary>
		/// Die Formpunkte. Ist Null, wenn das Steuerelement mit LCARS-Quadranten gerendert wird.
		/// </summary>
		/// <value>Formpunkte.</value>
		#region Points
		/// <summary>
		/// Die Formpunkte. Ist Null, wenn das Steuerelement mit dem normalen LCARS-Quadranten gerendert wird.
		/// </summary>
		/// <value>Formpunkte.</value>
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public PointCollection Points {
			get {
				return points;
			}
			set {
				points=value;
				updateBorder();
			}
		}
		#endregion

		/// <summary>
		/// Pinsel zum Ausfüllen des Steuerelements, wenn eine Maustaste gedrückt wurde.
		/// Wird, wenn null, keine Pinsel genutzt.
		/// </summary>
		#region PressedBrush
		[System.ComponentModel.Category("Pinsel")]
		public Brush PressedBrush {
			get {
				return pressedBrush;
			}
			set {
				pressedBrush=value;
				updateBorder();
			}
		}
		#endregion

		/// <summary>
		/// Pinsel zum Ausfüllen des Steuerelements, wenn es nicht deaktiviert ist.
		/// Wird, wenn null, nicht gerendert.
		/// </summary>
		#region SingleBrush
		[System.ComponentModel.Category("Pinsel")]
		public Brush SingleBrush {
			get {
				return singleBrush;
			}
			set {
				singleBrush=value;
				updateBorder();
			}
		}
		#endregion

		/// <summary>
		/// Text, der im Steuerelement angezeigt wird.
		/// </summary>
		/// <value>Text, der im Steuerelement angezeigt wird.</value>
		#region Text
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public string Text {
			set {
				label.Content=value;
			}
			get {
				// Null if no text was ever set.
				return label.Content?.ToString();
			}
		}
		#endregion

		/// <summary>
		/// Oberstes Fensterelement.
		/// </summary>
		FrameworkElement TopLevelParent {
			get {
				// The topmost logical parent is cached on first use; moving the control to another
				// tree later keeps the old value.
				if (topLevelParent==null) {
					topLevelParent=this;
					while (topLevelParent.Parent!=null) {
						topLevelParent=(FrameworkElement)(topLevelParent.Parent);
					}
				}
				return topLevelParent;
			}
		}

		/// <summary>
		/// Darf der Inhalt den Platz der abgerundeten Ecken nutzen?
		/// True, wenn ja, sonst False.
		/// </summary>
		#region UseCornerSpace
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public bool UseCornerSpace {
			set {
				useCornerSpace=value;
				createContentMargin();
			}
			get {
				return useCornerSpace;
			}
		}
		#endregion

		/// <summary>
		/// Vertikale Ausrichtung des Bildes.
		/// </summary>
		#region VerticalImageAlignment
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public VerticalAlignment VerticalImageAlignment {
			get {
				return image.VerticalAlignment;
			}
			set {
				image.VerticalAlignment=value;
			}
		}
		#endregion

		/// <summary>
		/// Vertikale Ausrichtung der Beschriftung.
		/// </summary>
		#region VerticalLabelAlignment
		[System.ComponentModel.Category("Eigene Eigenschaften")]
		public VerticalAlignment VerticalLabelAlignment {
			set {
				label.VerticalAlignment=value;
				createContentMargin();
			}
			get {
				return label.VerticalAlignment;
			}
		}
		#endregion

		/// <summary>
		/// Aktualisiert die Form des Steuerelements.
		/// </summary>
		void updateBorder() {
			//Pinsel wählen:
			Brush brush;
			// Priority order: disabled, pressed, hover, checked, timer colour, single brush; a
			// null brush at any level falls through to the next.
			if (!IsEnabled&&DisabledBrush!=null) {
				brush=DisabledBrush;
			} else if (IsPressed&&pressedBrush!=null) {
				brush=pressedBrush;
			} else if (IsMouseOver&&hoverBrush!=null) {
				brush=hoverBrush;
			} else if (checkerPosition!=CheckerPosition.None&&IsChecked&&pressedBrush!=null) {
				brush=pressedBrush;
			} else if (brushList!=null&&brushList.Count>0&&timerBrush!=null) {
				brush=timerBrush;
			} else {
				brush=singleBrush;
			}
			//Den Pinsel verteilen:
			if (points!=null) {
				polygon.Fill=brush;
				border.Background=Brushes.Transparent;
				checkerLeft.Fill=Brushes.Transparent;
				checkerRight.Fill=Brushes.Transparent;
				polygon.Points.Clear();
				foreach (Point point in points) {
					// Points are fractions of the size, e.g. (0.5, 1) on a 100×40 control gives
					// (50, 40); Width and Height must be set explicitly, because unset values are
					// NaN and yield no usable shape.
					polygon.Points.Add(new Point(point.X*Width, point.Y*Height));
				}
			} else {
				border.Background=brush;
				checkerLeft.Fill=brush;
				checkerRight.Fill=brush;
				polygon.Fill=Brushes.Transparent;
			}
			//Werte für den Timer:
			lastEnabled=IsEnabled;
			lastMouseOver=IsMouseOver;
			lastPressed=isPressed;
		}
	}
}
