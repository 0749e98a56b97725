using System;
using System.Globalization;

namespace LCARS_Terminal
{
    /// <summary>
    ///     The Localizer static instances which simplifies the calling code by only passing the resourceKey.
    /// </summary>
    public static class Localizer
    {
        /// <summary>
        ///     The context that will be used to determine the appropriate resource for localization.
        /// </summary>
        private static Type context;
        /// <summary>
        /// The culture that will be used to determine the appropriate resource for localization.
        /// </summary>
        private static CultureInfo culture;

        /// <summary>
        ///     Gets or sets the Context.
        ///     The context that will be used to determine the appropriate resource for localization.
        /// </summary>
        /// <value>The Context.</value>
        public static Type Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Culture.
        ///     The culture that will be used to determine the appropriate resource for localization.
        /// </summary>
        /// <value>The Culture.</value>
        public static CultureInfo Culture
        {
            get
            {
                return culture;
            }
            set
            {
                culture = value;
            }
        }

        /// <summary>
        ///     Gets a string from a given key using the current culture. Optionally one or more parameters can be given.
        /// </summary>
        /// <param name="key">A string that identifies the requested string.</param>
        /// <param name="parameter">An optional list of parameters.</param>
        /// <returns>A localized string from a given key using the current culture.</returns>
        public static string Get(string key, params object[] parameter)
        {
            return Get(
                Culture
                , key
                , parameter
            );
        }

        /// <summary>
        /// Gets a string from a given key using a given culture. Optionally one or more parameters can be given.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="key">A string that identifies the requested string.</param>
        /// <param name="parameter">An optional list of parameters.</param>
        /// <returns>A localized string from a given key using a given culture.</returns>
        public static string Get(CultureInfo culture, string key, params object[] parameter)
        {
            // Resources are looked up by the entry application's assembly name, while Context only
            // selects which assembly is searched.
            string result = LocalizeExtension.GetResourceValue(
                                System.Windows.Application.ResourceAssembly.GetName().Name
                                , key
                                , Context
                                , culture
                            ) as string;

            // A missing key yields an empty string instead of null.
            if (result == null)
            {
                result = String.Empty;
            }
            else if (parameter.Length > 0)
            {
                result = String.Format(result, parameter);
            }

            return result;
        }
    }
}
