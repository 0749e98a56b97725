/*
 * Turns a Key, Start and Length into a string kept in an embedded resource of the running
 * assembly. Start and Length are unmasked into a byte offset and count, and that slice is XORed
 * with bytes from a Random seeded by the masked Key. The result is decoded as UTF-16 and cached
 * per masked Key, all under one lock.
 */
namespace LCARS_Terminal {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;
    
    
    static internal class ResourceStringReaderEight {
        
        /// <summary>
        /// Guards the cache check, the decode and the insert as one step, so two threads asking for
        /// the same Key cannot both reach cache.Add.
        /// </summary>
        private static readonly object syncRoot;
        
        private static Dictionary<int, string> cache;
        
        static ResourceStringReaderEight() {
            syncRoot = new object();
        }
        
        internal static string ReadResourceString(int Key, int Start, int Length) {
            lock (syncRoot) {
                if (((cache != null) 
                            && cache.ContainsKey((Key ^ 1908184338)))) {
                    return cache[(Key ^ 1908184338)];
                }
                Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                byte[] buffer;
                using (Stream stream = asm.GetManifestResourceStream("79dfd6aafa544ff092c5a8c4150198cc")) {
                    buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
                }
                int num2 = Start;
                // The offset mask is the XOR of the public key token's two 4-byte halves when the
                // token has 8 bytes, and a fixed constant otherwise, so the same Start selects a
                // different slice in each case.
                byte[] pktk = asm.GetName().GetPublicKeyToken();
                if (((pktk != null) 
                            && (pktk.Length == 8))) {
                    int num3 = BitConverter.ToInt32(pktk, 0);
                    int num4 = BitConverter.ToInt32(pktk, 4);
                    num2 = (num2 ^ (num3 ^ num4));
                } else {
                    num2 = (num2 ^ 11088631);
                }
                // The unmasked value counts bytes of UTF-16 text, so for example 10 bytes become 5
                // characters.
                int num5 = (Length ^ 593967658);
                byte[] textBytes = new byte[num5];
                int num6 = 0;
                for (int i = num2; (i < (num2 + num5)); i = (i + 1)) {
                    textBytes[num6++] = buffer[i];
                }
                byte[] xorWith = new byte[num5];
                Random rand = new Random((Key ^ 1908184338));
                rand.NextBytes(xorWith);
                for (int i = 0; (i < num5); i = (i + 1)) {
                    textBytes[i] = (byte)(textBytes[i] ^ xorWith[i]);
                }
                string result = Encoding.Unicode.GetString(textBytes);
                if ((cache == null)) {
                    cache = new Dictionary<int, string>();
                }
                cache.Add((Key ^ 1908184338), result);
                return result;
            }
        }
    }
}
