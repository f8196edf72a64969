/*
 * The hash that SettingsLoader switches on before it compares a key in full: 32-bit FNV-1a over
 * the key's UTF-16 chars, the same hash C#'s compiler uses for switches on strings, so the case
 * constants in the loader are the hashes of the table strings they compare with.
 */
namespace FpSwayMod
{
    internal static class StringHasher
    {
        public static uint ComputeStringHash(string text)
        {
            uint hash = 2166136261;
            foreach (char character in text)
            {
                hash = (character ^ hash) * 16777619;
            }
            return hash;
        }
    }
}
