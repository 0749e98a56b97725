/*
 * Holds two static string-to-integer maps that start out null.
 */
using System.Collections.Generic;

    internal class StringIdMaps
    { 
        internal static Dictionary<string,int> NameIds;
        internal static Dictionary<string,int> AliasIds;
    };
