/*
 * Holds every text the program uses in one encoded byte block and hands each one out through its
 * own numbered getter. The static constructor turns the whole block back into plain UTF-8 bytes
 * once, before any getter runs. After that, each getter checks its slot in the cache and, on a
 * miss, calls Decode with a fixed offset and byte count to build the string. Decode stores the
 * string in that slot and returns it, so the block is sliced at most once per text in a single
 * thread. Adjacent getters read adjacent slices: each offset equals the previous offset plus the
 * previous count.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace App.Text
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// The encoded block; the static constructor rewrites it in place into plain UTF-8. It is
        /// an internal, mutable array shared by every getter, so any outside write to it changes
        /// the strings that later cache misses produce.
        /// </summary>
        internal static byte[] EncodedBytes;
        /// <summary>
        /// One slot per getter, indexed by the number in the getter's name. A null slot means the
        /// text has not been built yet, and any non-null value is returned as is. Each getter's
        /// index must stay below the array length set in the constructor.
        /// </summary>
        internal static string[] CachedStrings;

        /// <summary>
        /// The runtime runs this once, before the first use of any static member. So the getters
        /// always read bytes that have already been restored and never see the encoded form. The
        /// loop mutates the array itself rather than a copy, so running it a second time would
        /// scramble the bytes again.
        /// </summary>
        static StringTable()
        {
            // There are 99 slots, one per getter from GetString0 to GetString98. A new getter with
            // a higher index needs this size raised, or its cache write throws
            // IndexOutOfRangeException.
            CachedStrings = new string[99];
            EncodedBytes = new byte[] { 205, 199, 199, 203, 207, 195, 223, 200, 214, 215, 201, 207, 193, 209, 197, 201, 207, 222, 214, 216, 211, 218, 239, 222, 221, 195, 213, 245, 223, 197, 192, 244, 227, 230, 204, 224, 253, 255, 233, 255, 241, 234, 239, 239, 217, 212, 240, 236, 246, 247, 217, 240, 243, 219, 245, 238, 226, 246, 226, 226, 255, 248, 250, 202, 167, 132, 158, 140, 190, 128, 159, 132, 150, 138, 143, 143, 185, 177, 129, 134, 142, 148, 138, 169, 145, 140, 149, 137, 155, 156, 158, 174, 160, 146, 151, 129, 165, 185, 151, 164, 167, 161, 156, 162, 177, 170, 180, 168, 169, 169, 155, 147, 191, 184, 172, 182, 172, 128, 177, 188, 170, 131, 191, 162, 191, 163, 189, 186, 68, 116, 126, 76, 66, 64, 79, 68, 86, 90, 114, 78, 82, 70, 80, 76, 85, 85, 103, 111, 91, 92, 72, 82, 64, 97, 95, 69, 87, 67, 93, 90, 100, 84, 94, 108, 109, 123, 99, 127, 93, 110, 105, 111, 84, 104, 112, 100, 110, 114, 119, 119, 65, 73, 121, 126, 102, 124, 98, 78, 123, 118, 108, 71, 5, 31, 9, 29, 7, 0, 2, 50, 52, 6, 12, 14, 5, 14, 16, 28, 55, 20, 14, 28, 19, 26, 18, 9, 59, 29, 19, 3, 19, 22, 7, 16, 56, 6, 41, 61, 45, 39, 19, 30, 33, 44, 48, 36, 5, 40, 40, 42, 40, 4, 12, 48, 48, 43, 59, 40, 60, 32, 53, 37, 34, 62, 58, 50, 237, 222, 198, 231, 207, 194, 201, 221, 195, 209, 193, 204, 195, 211, 193, 215, 249, 218, 213, 220, 204, 222, 248, 212, 193, 199, 209, 223, 213, 210, 249, 218, 252, 238, 216, 232, 252, 238, 225, 232, 246, 230, 242, 242, 199, 235, 232, 224, 232, 239, 200, 248, 236, 254, 241, 248, 230, 246, 226, 226, 196, 226, 250, 251, 131, 133, 143, 185, 143, 157, 141, 128, 135, 151, 133, 147, 149, 168, 150, 140, 157, 146, 150, 152, 146, 172, 159, 146, 130, 150, 190, 144, 155, 146, 160, 135, 171, 165, 187, 175, 161, 189, 161, 157, 163, 177, 165, 175, 178, 144, 161, 164, 170, 180, 182, 152, 176, 184, 176, 184, 145, 188, 162, 163, 179, 180, 160, 188, 69, 69, 26, 113, 113, 105, 99, 123, 16, 123, 127, 115, 67, 83, 77, 70, 86, 94, 103, 106, 86, 94, 76, 88, 0, 107, 111, 99, 83, 67, 93, 86, 102, 110, 87, 74, 97, 99, 99, 127, 48, 91, 95, 83, 99, 115, 109, 102, 118, 126, 71, 74, 119, 101, 121, 47, 74, 76, 71, 82, 66, 72, 80, 124, 25, 31, 9, 7, 13, 10, 94, 53, 61, 48, 23, 0, 31, 85, 60, 58, 53, 29, 30, 10, 27, 11, 35, 49, 27, 20, 24, 5, 68, 47, 43, 58, 44, 45, 59, 44, 58, 16, 30, 40, 54, 42, 35, 45, 35, 117, 28, 26, 17, 50, 59, 50, 1, 12, 52, 50, 61, 39, 98, 9, 9, 28, 61, 54, 193, 244, 233, 192, 195, 155, 244, 242, 228, 236, 246, 149, 254, 248, 246, 192, 206, 210, 219, 213, 219, 224, 239, 213, 211, 195, 213, 133, 238, 232, 230, 208, 254, 226, 235, 229, 235, 208, 207, 226, 238, 236, 242, 181, 222, 216, 214, 224, 238, 242, 251, 245, 251, 192, 207, 244, 232, 246, 164, 201, 201, 192, 215, 193, 181, 175, 129, 154, 154, 142, 130, 142, 135, 215, 184, 190, 181, 144, 133, 156, 206, 163, 167, 182, 152, 153, 143, 152, 134, 172, 188, 152, 145, 159, 128, 193, 146, 148, 135, 175, 168, 188, 169, 185, 157, 145, 165, 181, 175, 164, 168, 160, 238, 131, 135, 146, 183, 188, 183, 130, 129, 187, 191, 190, 162, 227, 140, 138, 97, 66, 75, 66, 113, 110, 69, 64, 26, 123, 127, 103, 105, 113, 28, 125, 101, 105, 93, 77, 87, 92, 80, 88, 109, 96, 88, 80, 70, 82, 12, 109, 85, 89, 109, 125, 103, 108, 96, 104, 93, 64, 111, 109, 105, 117, 60, 93, 69, 73, 125, 109, 119, 124, 112, 120, 77, 64, 121, 107, 115, 47, 76, 74, 61, 40, 60, 54, 42, 6, 31, 25, 3, 13, 3, 4, 94, 63, 59, 54, 13, 26, 1, 65, 38, 32, 51, 27, 20, 0, 21, 5, 41, 59, 29, 18, 34, 63, 112, 17, 17, 0, 42, 43, 49, 38, 52, 30, 20, 34, 48, 44, 57, 55, 61, 97, 6, 0, 23, 52, 49, 56, 15, 2, 62, 56, 59, 33, 146, 243, 247, 226, 199, 204, 199, 242, 227, 202, 205, 232, 244, 232, 234, 246, 243, 252, 240, 237, 225, 249, 243, 235, 251, 225, 255, 255, 229, 254, 243, 253, 222, 212, 219, 254, 239, 246, 222, 232, 246, 234, 227, 237, 227, 216, 224, 224, 252, 250, 237, 245, 234, 218, 206, 207, 221, 193, 170, 177, 230, 246, 230, 244, 135, 142, 156, 140, 156, 205, 206, 205, 140, 140, 148, 193, 148, 130, 135, 138, 157, 149, 145, 138, 155, 155, 220, 185, 190, 171, 175, 162, 149, 152, 132, 144, 145, 143, 132, 145, 238, 226, 236, 154, 167, 162, 176, 174, 168, 180, 228, 131, 179, 163, 248, 143, 239, 241, 236, 128, 242, 159, 191, 176, 178, 190, 186, 178, 10, 123, 73, 93, 77, 71, 22, 13, 102, 111, 120, 12, 101, 72, 74, 67, 83, 92, 126, 80, 82, 90, 18, 69, 95, 95, 107, 117, 122, 111, 20, 24, 42, 92, 109, 104, 126, 96, 98, 126, 34, 69, 105, 121, 38, 81, 53, 43, 42, 70, 56, 90, 113, 109, 110, 120, 113, 103, 124, 104, 54, 91, 123, 116, 14, 14, 12, 33, 15, 1, 8, 1, 7, 48, 3, 14, 22, 2, 23, 6, 21, 11, 29, 42, 17, 10, 14, 30, 23, 60, 54, 55, 5, 20, 27, 5, 47, 24, 39, 60, 60, 44, 41, 2, 12, 48, 35, 46, 54, 34, 30, 32, 40, 52, 11, 58, 49, 47, 57, 2, 51, 39, 36, 48, 53, 63, 57, 48, 196, 223, 231, 203, 196, 227, 201, 195, 209, 192, 193, 204, 233, 197, 206, 247, 223, 207, 209, 218, 210, 218, 227, 238, 218, 210, 192, 212, 233, 229, 231, 220, 240, 238, 251, 234, 225, 255, 233, 193, 235, 228, 232, 245, 217, 200, 226, 227, 233, 254, 236, 202, 253, 240, 236, 248, 205, 253, 229, 252, 244, 228, 247, 250, 154, 142, 184, 136, 156, 138, 130, 153, 139, 141, 135, 178, 133, 136, 148, 128, 169, 152, 138, 152, 138, 156, 148, 207, 170, 160, 147, 158, 134, 146, 167, 150, 184, 170, 188, 170, 166, 251, 148, 158, 161, 172, 176, 164, 149, 164, 182, 164, 174, 184, 176, 225, 134, 157, 176, 168, 160, 131, 188, 176, 184, 178, 139, 135, 75, 79, 65, 92, 93, 112, 97, 76, 75, 77, 116, 68, 94, 120, 119, 70, 72, 94, 93, 87, 108, 94, 72, 84, 93, 108, 115, 94, 90, 88, 70, 70, 105, 100, 120, 108, 74, 102, 126, 121, 111, 108, 100, 70, 115, 105, 87, 102, 117, 107, 125, 74, 115, 126, 112, 113, 127, 124, 116, 86, 99, 121, 71, 118, 5, 27, 13, 36, 11, 11, 5, 24, 15, 14, 15, 5, 33, 18, 10, 54, 25, 20, 8, 28, 50, 30, 14, 26, 23, 30, 31, 21, 49, 2, 26, 39, 47, 45, 36, 44, 54, 28, 37, 42, 42, 55, 99, 1, 43, 40, 32, 35, 53, 55, 60, 60, 44, 119, 24, 17, 10, 126, 7, 52, 55, 39, 59, 59, 217, 237, 193, 209, 241, 249, 157, 132, 152, 241, 197, 210, 201, 210, 214, 198, 223, 200, 151, 248, 140, 142, 145, 249, 254, 235, 157, 226, 213, 216, 196, 208, 249, 165, 253, 231, 231, 251, 245, 190, 230, 188, 211, 233, 231, 247, 225, 246, 181, 232, 251, 246, 238, 250, 195, 173, 246, 255, 232, 206, 236, 248, 251, 248, 185, 136, 135, 153, 139, 176, 133, 131, 134, 143, 152, 190, 156, 136, 139, 136, 169, 152, 151, 137, 155, 160, 147, 136, 134 };
            // Each byte is XORed with its position and with 170, and the cast keeps only the low
            // eight bits. At position 300 the position term is 300 & 255 = 44, so that byte
            // becomes stored ^ 44 ^ 170. The position term therefore repeats every 256 bytes.
            for (int index = 0; index < EncodedBytes.Length; index++)
                EncodedBytes[index] = (byte)(EncodedBytes[index] ^ index ^ 170);
        }

        /// <summary>
        /// Reads count bytes from offset as UTF-8 and stores the result under index, so the
        /// caller's next `??` check finds it. Count is a number of bytes, not characters: a
        /// character that takes several UTF-8 bytes makes the string shorter than count. If offset
        /// plus count runs past the end of the array, Encoding.GetString throws, and nothing is
        /// cached. Two threads missing the same slot at once each decode the same bytes and both
        /// write an equal string, so the last write wins without changing the result.
        /// </summary>
        private static string Decode(int index, int offset, int count)
        {
            // This must run only after the static constructor has finished, which the runtime
            // ensures because this method is a static member of the same class.
            string value = System.Text.Encoding.UTF8.GetString(EncodedBytes, offset, count);
            // Caching before returning means every later call for this index skips the byte slice
            // and UTF-8 decoding entirely.
            CachedStrings[index] = value;
            return value;
        }

        /// <summary>
        /// Count zero reads no bytes, so Encoding.GetString returns a string with no characters.
        /// That result is non-null, so it is cached like any other text and later calls return it
        /// straight from the slot.
        /// </summary>
        public static string GetString0()
        {
            return CachedStrings[0] ?? Decode(0, 0, 0);
        }

        /// <summary>
        /// The first real slice starts at byte 0 and takes 13 bytes, which makes 13 the start of
        /// the next getter's slice.
        /// </summary>
        public static string GetString1()
        {
            return CachedStrings[1] ?? Decode(1, 0, 13);
        }

        /// <summary>
        /// Offset 13 is GetString1's offset 0 plus its count 13, the same chaining every later
        /// getter follows. Changing one getter's count without shifting every later offset makes
        /// the later strings overlap or skip bytes.
        /// </summary>
        public static string GetString2()
        {
            return CachedStrings[2] ?? Decode(2, 13, 5);
        }

        public static string GetString3()
        {
            return CachedStrings[3] ?? Decode(3, 18, 4);
        }

        public static string GetString4()
        {
            return CachedStrings[4] ?? Decode(4, 22, 9);
        }

        public static string GetString5()
        {
            return CachedStrings[5] ?? Decode(5, 31, 19);
        }

        public static string GetString6()
        {
            return CachedStrings[6] ?? Decode(6, 50, 18);
        }

        public static string GetString7()
        {
            return CachedStrings[7] ?? Decode(7, 68, 15);
        }

        public static string GetString8()
        {
            return CachedStrings[8] ?? Decode(8, 83, 19);
        }

        /// <summary>
        /// This slice runs from byte 102 up to but not including 121, and 121 is where GetString10
        /// begins, so neighbouring slices neither overlap nor leave gaps.
        /// </summary>
        public static string GetString9()
        {
            return CachedStrings[9] ?? Decode(9, 102, 19);
        }

        public static string GetString10()
        {
            return CachedStrings[10] ?? Decode(10, 121, 17);
        }

        public static string GetString11()
        {
            return CachedStrings[11] ?? Decode(11, 138, 15);
        }

        public static string GetString12()
        {
            return CachedStrings[12] ?? Decode(12, 153, 19);
        }

        public static string GetString13()
        {
            return CachedStrings[13] ?? Decode(13, 172, 19);
        }

        public static string GetString14()
        {
            return CachedStrings[14] ?? Decode(14, 191, 17);
        }

        public static string GetString15()
        {
            return CachedStrings[15] ?? Decode(15, 208, 17);
        }

        public static string GetString16()
        {
            return CachedStrings[16] ?? Decode(16, 225, 21);
        }

        /// <summary>
        /// This slice covers bytes 246 through 255, the last positions before the XOR position term
        /// wraps. Bytes 246 to 255 were restored with position terms 246 to 255.
        /// </summary>
        public static string GetString17()
        {
            return CachedStrings[17] ?? Decode(17, 246, 10);
        }

        /// <summary>
        /// Offset 256 is where the constructor's position term wraps back to zero, since 256 &amp;
        /// 255 = 0. Because the whole array was restored up front, this slice needs no special
        /// handling at the wrap.
        /// </summary>
        public static string GetString18()
        {
            return CachedStrings[18] ?? Decode(18, 256, 7);
        }

        public static string GetString19()
        {
            return CachedStrings[19] ?? Decode(19, 263, 9);
        }

        public static string GetString20()
        {
            return CachedStrings[20] ?? Decode(20, 272, 14);
        }

        public static string GetString21()
        {
            return CachedStrings[21] ?? Decode(21, 286, 14);
        }

        public static string GetString22()
        {
            return CachedStrings[22] ?? Decode(22, 300, 16);
        }

        public static string GetString23()
        {
            return CachedStrings[23] ?? Decode(23, 316, 17);
        }

        public static string GetString24()
        {
            return CachedStrings[24] ?? Decode(24, 333, 17);
        }

        public static string GetString25()
        {
            return CachedStrings[25] ?? Decode(25, 350, 15);
        }

        public static string GetString26()
        {
            return CachedStrings[26] ?? Decode(26, 365, 21);
        }

        public static string GetString27()
        {
            return CachedStrings[27] ?? Decode(27, 386, 6);
        }

        public static string GetString28()
        {
            return CachedStrings[28] ?? Decode(28, 392, 16);
        }

        public static string GetString29()
        {
            return CachedStrings[29] ?? Decode(29, 408, 16);
        }

        public static string GetString30()
        {
            return CachedStrings[30] ?? Decode(30, 424, 15);
        }

        public static string GetString31()
        {
            return CachedStrings[31] ?? Decode(31, 439, 15);
        }

        public static string GetString32()
        {
            return CachedStrings[32] ?? Decode(32, 454, 7);
        }

        public static string GetString33()
        {
            return CachedStrings[33] ?? Decode(33, 461, 15);
        }

        public static string GetString34()
        {
            return CachedStrings[34] ?? Decode(34, 476, 17);
        }

        public static string GetString35()
        {
            return CachedStrings[35] ?? Decode(35, 493, 13);
        }

        public static string GetString36()
        {
            return CachedStrings[36] ?? Decode(36, 506, 11);
        }

        public static string GetString37()
        {
            return CachedStrings[37] ?? Decode(37, 517, 6);
        }

        public static string GetString38()
        {
            return CachedStrings[38] ?? Decode(38, 523, 16);
        }

        public static string GetString39()
        {
            return CachedStrings[39] ?? Decode(39, 539, 16);
        }

        public static string GetString40()
        {
            return CachedStrings[40] ?? Decode(40, 555, 15);
        }

        public static string GetString41()
        {
            return CachedStrings[41] ?? Decode(41, 570, 15);
        }

        public static string GetString42()
        {
            return CachedStrings[42] ?? Decode(42, 585, 7);
        }

        public static string GetString43()
        {
            return CachedStrings[43] ?? Decode(43, 592, 15);
        }

        public static string GetString44()
        {
            return CachedStrings[44] ?? Decode(44, 607, 17);
        }

        public static string GetString45()
        {
            return CachedStrings[45] ?? Decode(45, 624, 13);
        }

        public static string GetString46()
        {
            return CachedStrings[46] ?? Decode(46, 637, 11);
        }

        public static string GetString47()
        {
            return CachedStrings[47] ?? Decode(47, 648, 6);
        }

        public static string GetString48()
        {
            return CachedStrings[48] ?? Decode(48, 654, 16);
        }

        public static string GetString49()
        {
            return CachedStrings[49] ?? Decode(49, 670, 16);
        }

        public static string GetString50()
        {
            return CachedStrings[50] ?? Decode(50, 686, 15);
        }

        public static string GetString51()
        {
            return CachedStrings[51] ?? Decode(51, 701, 15);
        }

        public static string GetString52()
        {
            return CachedStrings[52] ?? Decode(52, 716, 7);
        }

        public static string GetString53()
        {
            return CachedStrings[53] ?? Decode(53, 723, 15);
        }

        public static string GetString54()
        {
            return CachedStrings[54] ?? Decode(54, 738, 17);
        }

        public static string GetString55()
        {
            return CachedStrings[55] ?? Decode(55, 755, 13);
        }

        public static string GetString56()
        {
            return CachedStrings[56] ?? Decode(56, 768, 11);
        }

        public static string GetString57()
        {
            return CachedStrings[57] ?? Decode(57, 779, 13);
        }

        public static string GetString58()
        {
            return CachedStrings[58] ?? Decode(58, 792, 14);
        }

        public static string GetString59()
        {
            return CachedStrings[59] ?? Decode(59, 806, 8);
        }

        public static string GetString60()
        {
            return CachedStrings[60] ?? Decode(60, 814, 7);
        }

        public static string GetString61()
        {
            return CachedStrings[61] ?? Decode(61, 821, 17);
        }

        public static string GetString62()
        {
            return CachedStrings[62] ?? Decode(62, 838, 16);
        }

        /// <summary>
        /// A single byte at offset 854 makes a one-character string only if that byte is an ASCII
        /// value. A lone byte of 128 or above is not valid UTF-8 on its own and decodes to the
        /// replacement character.
        /// </summary>
        public static string GetString63()
        {
            return CachedStrings[63] ?? Decode(63, 854, 1);
        }

        public static string GetString64()
        {
            return CachedStrings[64] ?? Decode(64, 855, 9);
        }

        /// <summary>
        /// One of the longer slices: 40 bytes from offset 864, ending at 904, where GetString66
        /// starts.
        /// </summary>
        public static string GetString65()
        {
            return CachedStrings[65] ?? Decode(65, 864, 40);
        }

        public static string GetString66()
        {
            return CachedStrings[66] ?? Decode(66, 904, 18);
        }

        /// <summary>
        /// Takes 41 bytes from 922, so the next slice starts at 963. GetString68 uses that offset.
        /// </summary>
        public static string GetString67()
        {
            return CachedStrings[67] ?? Decode(67, 922, 41);
        }

        public static string GetString68()
        {
            return CachedStrings[68] ?? Decode(68, 963, 6);
        }

        public static string GetString69()
        {
            return CachedStrings[69] ?? Decode(69, 969, 5);
        }

        public static string GetString70()
        {
            return CachedStrings[70] ?? Decode(70, 974, 14);
        }

        public static string GetString71()
        {
            return CachedStrings[71] ?? Decode(71, 988, 13);
        }

        public static string GetString72()
        {
            return CachedStrings[72] ?? Decode(72, 1001, 9);
        }

        public static string GetString73()
        {
            return CachedStrings[73] ?? Decode(73, 1010, 16);
        }

        public static string GetString74()
        {
            return CachedStrings[74] ?? Decode(74, 1026, 7);
        }

        public static string GetString75()
        {
            return CachedStrings[75] ?? Decode(75, 1033, 6);
        }

        public static string GetString76()
        {
            return CachedStrings[76] ?? Decode(76, 1039, 13);
        }

        /// <summary>
        /// Six bytes from 1052 end at 1058, the offset GetString78 uses. Slots 77 and 78 depend on
        /// this count staying at 6.
        /// </summary>
        public static string GetString77()
        {
            return CachedStrings[77] ?? Decode(77, 1052, 6);
        }

        public static string GetString78()
        {
            return CachedStrings[78] ?? Decode(78, 1058, 10);
        }

        public static string GetString79()
        {
            return CachedStrings[79] ?? Decode(79, 1068, 7);
        }

        public static string GetString80()
        {
            return CachedStrings[80] ?? Decode(80, 1075, 10);
        }

        public static string GetString81()
        {
            return CachedStrings[81] ?? Decode(81, 1085, 14);
        }

        public static string GetString82()
        {
            return CachedStrings[82] ?? Decode(82, 1099, 14);
        }

        public static string GetString83()
        {
            return CachedStrings[83] ?? Decode(83, 1113, 14);
        }

        public static string GetString84()
        {
            return CachedStrings[84] ?? Decode(84, 1127, 14);
        }

        public static string GetString85()
        {
            return CachedStrings[85] ?? Decode(85, 1141, 9);
        }

        public static string GetString86()
        {
            return CachedStrings[86] ?? Decode(86, 1150, 7);
        }

        public static string GetString87()
        {
            return CachedStrings[87] ?? Decode(87, 1157, 8);
        }

        /// <summary>
        /// Twelve bytes from 1165 end at 1177, where GetString89 begins.
        /// </summary>
        public static string GetString88()
        {
            return CachedStrings[88] ?? Decode(88, 1165, 12);
        }

        public static string GetString89()
        {
            return CachedStrings[89] ?? Decode(89, 1177, 6);
        }

        public static string GetString90()
        {
            return CachedStrings[90] ?? Decode(90, 1183, 9);
        }

        public static string GetString91()
        {
            return CachedStrings[91] ?? Decode(91, 1192, 16);
        }

        public static string GetString92()
        {
            return CachedStrings[92] ?? Decode(92, 1208, 17);
        }

        public static string GetString93()
        {
            return CachedStrings[93] ?? Decode(93, 1225, 16);
        }

        public static string GetString94()
        {
            return CachedStrings[94] ?? Decode(94, 1241, 17);
        }

        /// <summary>
        /// The longest slice: 77 bytes from 1258 up to 1335. Any multibyte UTF-8 characters in it
        /// make the string shorter than 77 characters.
        /// </summary>
        public static string GetString95()
        {
            return CachedStrings[95] ?? Decode(95, 1258, 77);
        }

        /// <summary>
        /// Another one-byte slice, at 1335, which lies between GetString95's end and GetString97's
        /// start at 1336.
        /// </summary>
        public static string GetString96()
        {
            return CachedStrings[96] ?? Decode(96, 1335, 1);
        }

        public static string GetString97()
        {
            return CachedStrings[97] ?? Decode(97, 1336, 16);
        }

        /// <summary>
        /// The last getter uses slot 98, the highest index the 99-slot cache allows. Its slice ends
        /// at byte 1369, which must not pass the array's end or every call throws and nothing is
        /// cached.
        /// </summary>
        public static string GetString98()
        {
            return CachedStrings[98] ?? Decode(98, 1352, 17);
        }

    }
}
