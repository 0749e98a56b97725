/*
 * Recovers a string from an embedded resource of the executing assembly. The masked Start and
 * Length pick a byte slice, which is XORed with a repeatable pseudo-random stream seeded from the
 * masked Key and then read as UTF-16. Each result is stored in a static dictionary under the
 * masked Key, so later calls with that Key skip the resource entirely.
 */
namespace LCARS_Terminal {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;
    
    
    static internal class ResourceStringReaderEleven {
        
        private static readonly object syncRoot;
        
        /// <summary>
        /// Stays null until the first decode; after that it maps each masked Key to its string, and
        /// every later lookup for that Key is served from here.
        /// </summary>
        private static Dictionary<int, string> cache;
        
        static ResourceStringReaderEleven() {
            syncRoot = new object();
        }
        
        internal static string ReadResourceString(int Key, int Start, int Length) {
            lock (syncRoot) {
                if (((cache != null) 
                            && cache.ContainsKey((Key ^ 390746751)))) {
                    return cache[(Key ^ 390746751)];
                }
                Assembly asm = Assembly.GetExecutingAssembly();
                byte[] buffer;
                using (Stream stream = asm.GetManifestResourceStream("a9ab88bb378d4a298b8c47459bd85802")) {
                    buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
                }
                int num3 = Start;
                byte[] pktk = asm.GetName().GetPublicKeyToken();
                if (((pktk != null) 
                            && (pktk.Length == 8))) {
                    int num4 = BitConverter.ToInt32(pktk, 0);
                    int num5 = BitConverter.ToInt32(pktk, 4);
                    num3 = (num3 ^ (num4 ^ num5));
                } else {
                    num3 = (num3 ^ 617052904);
                }
                // This is the byte count, and the copy loop reads buffer[num3] through buffer[num3
                // + num6 - 1] into textBytes.
                int num6 = (Length ^ 841179932);
                byte[] textBytes = new byte[num6];
                int num7 = 0;
                for (int i = num3; (i < (num3 + num6)); i = (i + 1)) {
                    textBytes[num7++] = buffer[i];
                }
                byte[] xorWith = new byte[num6];
                // A given seed yields the same byte sequence, which is what lets this XOR undo the
                // one applied to the stored bytes.
                Random rand = new Random((Key ^ 390746751));
                rand.NextBytes(xorWith);
                for (int i = 0; (i < num6); i = (i + 1)) {
                    textBytes[i] = (byte)(textBytes[i] ^ xorWith[i]);
                }
                string result = Encoding.Unicode.GetString(textBytes);
                if ((cache == null)) {
                    cache = new Dictionary<int, string>();
                }
                cache.Add((Key ^ 390746751), result);
                return result;
            }
        }
    }
}
