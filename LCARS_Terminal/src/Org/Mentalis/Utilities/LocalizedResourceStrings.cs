/*
 * Works like ResourceStrings but reads a second embedded resource and uses its own constants and
 * its own static cache. A call mixes Key, Start and Length with constants, slices the resource,
 * XORs the slice with a key-seeded random mask and decodes it as UTF-16. The result is kept in a
 * dictionary keyed by the mixed key, so repeated keys return the cached string.
 */
namespace Org.Mentalis.Utilities {
    using System;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;

    internal static class LocalizedResourceStrings {
        private static readonly object _hashtable_lock;
        private static Dictionary<int, string> _hashtable;

        /// <summary>
        /// The lock object is assigned here before any call can run, so GetResourceString always
        /// has a non-null object to lock on.
        /// </summary>
        static LocalizedResourceStrings() {
            _hashtable_lock = new object();
        }

        internal static string GetResourceString(int Key, int Start, int Length) {
            int Synchronize;
            byte[] Buffer;
            Assembly Current;
            Stream Stream;
            int Index;
            byte[] PublicKeyToken;
            int Main;
            int Window;
            int Desktop;
            byte[] Bitmap;
            int Source;
            int Destination;
            byte[] Mask;
            Random Noise;
            int Offset;
            string Description;

            lock (_hashtable_lock) {
                // The mixed key is both the dictionary key and the Random seed, so decoding and
                // caching always agree for one Key.
                Synchronize = (Key ^ 1894289689);

                if (_hashtable != null && (_hashtable.ContainsKey(Synchronize))) {
                    Description = _hashtable[Synchronize];

                    return Description;
                }

                Current = Assembly.GetExecutingAssembly();

                using (Stream = Current.GetManifestResourceStream("77d3e58bc6ea4a3eb2dd3cdf23075db8")) {
                    Buffer = new byte[Stream.Length];

                    Stream.Read(Buffer, 0, Convert.ToInt32(Stream.Length));
                }

                Index = Start;
                PublicKeyToken = Current.GetName().GetPublicKeyToken();

                // A missing or non-8-byte public key token falls back to a fixed constant.
                // Otherwise the XOR of the token's two 32-bit halves shifts the offset.
                if (PublicKeyToken == null || PublicKeyToken.Length != 8) {
                    Index ^= 416059653;
                }
                else {
                    Main = BitConverter.ToInt32(PublicKeyToken, 0);
                    Window = BitConverter.ToInt32(PublicKeyToken, 4);

                    Index ^= Main ^ Window;

                }

                // Desktop is the byte count; the text is UTF-16, so 8 bytes decode to four
                // characters.
                Desktop = (Length ^ 1164783007);
                Bitmap = new byte[Desktop];

                Source = 0; 

                // Reads Desktop bytes starting at Index; a range beyond the buffer throws instead
                // of returning a partial string.
                for (Destination = Index; Destination < Index + Desktop; Destination++) {
                    Bitmap[Source++] = Buffer[Destination];
                }

                Mask = new byte[Desktop];
                Noise = new Random(Synchronize);

                Noise.NextBytes(Mask);

                for (Offset = 0; Offset < Desktop; Offset++) {
                    Bitmap[Offset] ^= Mask[Offset];
                }

                Description = System.Text.Encoding.Unicode.GetString(Bitmap);

                if (_hashtable == null) {
                    _hashtable = new Dictionary<int, string>();
                }

                // Add rather than an indexer is safe here because the ContainsKey check ran under
                // the same lock.
                _hashtable.Add(Synchronize, Description);
            }

            return Description;
        }
    }
}
