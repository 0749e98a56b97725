/*
 * Supplies a fixed palette of shared brushes as static properties, most of which stay null until
 * Init runs. Init fills each colour in turn: it first checks a hashtable cache keyed by a resource
 * path, and on a miss it either fetches the brush from the application's resources or builds a
 * SolidColorBrush from fixed RGB bytes, then caches it. Because of the cache, calling Init again
 * reassigns the same brush instances. Black and White come straight from the framework's
 * predefined brushes and do not need Init.
 */
using System.Collections;
using System.Windows;
using System.Windows.Media;

namespace LCARS_Terminal {
    /// <summary>
    /// Enthält die Standardpinsel für die LCARS-Steuerelemente.
    /// </summary>
    public static class LCARSBrush {
        /// <summary>
        /// Cache from resource path to brush; entries are never removed, so each key resolves to
        /// one brush instance for the life of the process.
        /// </summary>
        static Hashtable htBrushes;

        /// <summary>
        /// Runs before any static member is used, so Init can always index the cache without a null
        /// check.
        /// </summary>
        static LCARSBrush() {
            htBrushes = new Hashtable();
        }

        /// <summary>
        /// Initialisiert die (privaten) Pinsel, die nach außen zur Verfügung gestellt werden.
        /// </summary>
        public static void Init() {
            // In design mode nothing is loaded, so every Init-backed property keeps its previous
            // value, which is null if Init has never completed.
            if (DataContainer.DesignMode) {
                return;
            }
            // Each colour below follows the same steps: the Hashtable indexer returns null for a
            // missing key, so null means not cached yet. Add is only reached on that miss, so it
            // never hits a duplicate key.
            string url = "Pinsel/Beige";
            Brush brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                // FindResource throws if no resource has this key, and the cast throws if the
                // resource is not a Brush; either aborts Init and leaves the later colours
                // unassigned.
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            // Assigned on both the cache-hit and cache-miss paths, so the property always matches
            // the cached instance.
            Beige = brush;
            url = "Pinsel/Blau";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            Blue = brush;
            url = "Pinsel/Braun";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                // Brown, DarkRed, Green, Pink and Red are built from the RGB bytes given here
                // rather than looked up, so application resources with these keys are never read.
                brush = new SolidColorBrush(Color.FromRgb(0xCC, 0x66, 0x66));
                htBrushes.Add(url, brush);
            }
            Brown = brush;
            url = "Pinsel/DunkelRot";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = new SolidColorBrush(Color.FromRgb(0x99, 0x00, 0x22));
                htBrushes.Add(url, brush);
            }
            DarkRed = brush;
            url = "Pinsel/DunkelViolett";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            DarkViolet = brush;
            url = "Pinsel/Grau66";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            Gray66 = brush;
            url = "Pinsel/Grün";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = new SolidColorBrush(Color.FromRgb(0x66, 0xEE, 0x00));
                htBrushes.Add(url, brush);
            }
            Green = brush;
            url = "Pinsel/HellBlau";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            LightBlue = brush;
            url = "Pinsel/HellGelb";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            LightYellow = brush;
            url = "Pinsel/Ocker";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            Ocker = brush;
            url = "Pinsel/Orange";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            Orange = brush;
            url = "Pinsel/Pink";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = new SolidColorBrush(Color.FromRgb(0xCC, 0x99, 0xCC));
                htBrushes.Add(url, brush);
            }
            Pink = brush;
            url = "Pinsel/Rot";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = new SolidColorBrush(Color.FromRgb(0xEE, 0x00, 0x00));
                htBrushes.Add(url, brush);
            }
            Red = brush;
            url = "Pinsel/Violett";
            brush = (Brush)(htBrushes[url]);
            if (brush == null) {
                brush = (Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            Violet = brush;
            // Yellow is resolved last; an exception in any earlier lookup leaves it unset.
            url="Pinsel/Gelb";
            brush=(Brush)(htBrushes[url]);
            if (brush==null) {
                brush=(Brush)(Application.Current.FindResource(url));
                htBrushes.Add(url, brush);
            }
            Yellow=brush;
        }

        /// <summary>
        /// Privater Pinsel für Beige.
        /// </summary>
        static Brush beige;

        /// <summary>
        /// Beiger Pinsel.
        /// </summary>
        public static Brush Beige {
            get {
                return beige;
            }
            // Private, so only Init can replace the brush; callers read whatever Init last
            // assigned.
            private set {
                beige=value;
            }
        }

        /// <summary>
        /// Schwarzer Pinsel.
        /// </summary>
        public static Brush Black {
            // Returns the framework's predefined brush on every call, so it is non-null even in
            // design mode or before Init.
            get {
                return Brushes.Black;
            }
        }


        /// <summary>
        /// Privater Pinsel für Blau.
        /// </summary>
        static Brush blue;

        /// <summary>
        /// Blauer Pinsel.
        /// </summary>
        public static Brush Blue {
            get {
                return blue;
            }
            private set {
                blue=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Braun.
        /// </summary>
        static Brush brown;

        /// <summary>
        /// Brauner Pinsel.
        /// </summary>
        public static Brush Brown {
            get {
                return brown;
            }
            private set {
                brown=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Dunkelrot.
        /// </summary>
        static Brush darkRed;

        /// <summary>
        /// Dunkelroter Pinsel.
        /// </summary>
        public static Brush DarkRed {
            get {
                return darkRed;
            }
            private set {
                darkRed=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Dunkelviolett.
        /// </summary>
        static Brush darkViolet;

        /// <summary>
        /// Dunkelvioletter Pinsel.
        /// </summary>
        public static Brush DarkViolet {
            get {
                return darkViolet;
            }
            private set {
                darkViolet=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Grau66.
        /// </summary>
        static Brush gray66;

        /// <summary>
        /// Grauer Pinsel.
        /// </summary>
        public static Brush Gray66 {
            get {
                return gray66;
            }
            private set {
                gray66=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Grün.
        /// </summary>
        static Brush green;

        /// <summary>
        /// Grüner Pinsel.
        /// </summary>
        public static Brush Green {
            get {
                return green;
            }
            private set {
                green=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Hellblau.
        /// </summary>
        static Brush lightBlue;

        /// <summary>
        /// Hellblauer Pinsel.
        /// </summary>
        public static Brush LightBlue {
            get {
                return lightBlue;
            }
            private set {
                lightBlue=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Hellgelb.
        /// </summary>
        static Brush lightYellow;

        /// <summary>
        /// Hellgelber Pinsel.
        /// </summary>
        public static Brush LightYellow {
            get {
                return lightYellow;
            }
            private set {
                lightYellow=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Ocker.
        /// </summary>
        static Brush ocker;

        /// <summary>
        /// Ockerfarbener Pinsel.
        /// </summary>
        public static Brush Ocker {
            get {
                return ocker;
            }
            private set {
                ocker=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Orange.
        /// </summary>
        static Brush orange;

        /// <summary>
        /// Orangener Pinsel.
        /// </summary>
        public static Brush Orange {
            get {
                return orange;
            }
            private set {
                orange=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Pink.
        /// </summary>
        static Brush pink;

        /// <summary>
        /// Rosafarbener Pinsel.
        /// </summary>
        public static Brush Pink {
            get {
                return pink;
            }
            private set {
                pink=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Rot.
        /// </summary>
        static Brush red;

        /// <summary>
        /// Roter Pinsel.
        /// </summary>
        public static Brush Red {
            get {
                return red;
            }
            private set {
                red=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Violett.
        /// </summary>
        static Brush violet;

        /// <summary>
        /// Violetter Pinsel.
        /// </summary>
        public static Brush Violet {
            get {
                return violet;
            }
            private set {
                violet=value;
            }
        }

        /// <summary>
        /// Privater Pinsel für Gelb.
        /// </summary>
        static Brush yellow;

        /// <summary>
        /// Gelber Pinsel.
        /// </summary>
        public static Brush Yellow {
            get {
                return yellow;
            }
            private set {
                yellow=value;
            }
        }

        /// <summary>
        /// Weißer Pinsel.
        /// </summary>
        public static Brush White {
            // Like Black, this is independent of Init and the cache.
            get {
                return Brushes.White;
            }
        }
    }
}
