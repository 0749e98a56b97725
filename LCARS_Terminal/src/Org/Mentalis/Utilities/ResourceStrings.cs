/*
 * Decodes text stored in one embedded resource and caches it by key. GetResourceString mixes its
 * key, start and length with constants, copies that byte range out of the resource, and XORs it
 * with a mask generated from the key. It then reads the bytes as UTF-16 and stores the string, so
 * later calls with the same key never touch the resource again.
 */
namespace Org.Mentalis.Utilities {
    using System;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;

    internal static class ResourceStrings {
        private static readonly object _hashtable_lock = new object();
        private static Dictionary<int, string> _hashtable;

        static ResourceStrings() { }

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

            // Lookup, decoding and insertion share one lock, so two threads missing the same key
            // cannot both reach Add, which would throw on the duplicate key.
            lock (_hashtable_lock) {
                Synchronize = (Key ^ 645511666);

                if (_hashtable != null && (_hashtable.ContainsKey(Synchronize))) {
                    Description = _hashtable[Synchronize];

                    return Description;
                }

                Current = Assembly.GetExecutingAssembly();

                // Every cache miss reads the whole resource again; if the named resource is absent
                // the stream is null and Stream.Length throws.
                using (Stream = Current.GetManifestResourceStream("d9efd93b8a0a46b19da8c649d3c4ee9d")) {
                    Buffer = new byte[Stream.Length];

                    Stream.Read(Buffer, 0, Convert.ToInt32(Stream.Length));
                }

                Index = Start;
                PublicKeyToken = Current.GetName().GetPublicKeyToken();

                // An unsigned assembly XORs the start with a fixed constant. A signed one XORs it
                // with the two 32-bit halves of its 8-byte public key token, so the same Start
                // gives a different offset under a different signing key.
                if (PublicKeyToken == null || PublicKeyToken.Length != 8) {
                    Index ^= 1889234975;
                }
                else {
                    Main = BitConverter.ToInt32(PublicKeyToken, 0);
                    Window = BitConverter.ToInt32(PublicKeyToken, 4);

                    Index ^= Main ^ Window;
                }

                Desktop = (Length ^ 726770714);
                Bitmap = new byte[Desktop];

                Source = 0;

                // With Index 100 and Desktop 4 this copies Buffer[100..103] into Bitmap[0..3]; an
                // offset past the resource end throws IndexOutOfRangeException.
                for (Destination = Index; Destination < Index + Desktop; Destination++) {
                    Bitmap[Source++] = Buffer[Destination];
                }

                Mask = new byte[Desktop];
                // A seeded Random yields the same bytes for the same seed, so a given Key always
                // produces the same mask and the XOR restores the stored bytes.
                Noise = new Random(Synchronize);

                Noise.NextBytes(Mask);

                for (Offset = 0; Offset < Desktop; Offset++) {
                    Bitmap[Offset] ^= Mask[Offset];
                }

                Description = System.Text.Encoding.Unicode.GetString(Bitmap);

                if (_hashtable == null) {
                    _hashtable = new Dictionary<int, string>();
                }

                _hashtable.Add(Synchronize, Description);
            }

            return Description;
        }
    }
}
