/*
 * Computes the 32-bit FNV-1a hash of a string's UTF-16 chars; null gives 0, and an empty string
 * gives the offset basis 2166136261.
 */
using System.Runtime.CompilerServices;
internal sealed class StringHashing
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static uint ComputeStringHash(string s)
    {
        uint hash = 0;
        if (s != null)
        {
            hash = 2166136261u;
            for (int i = 0; i < s.Length; i++)
            {
                hash = (s[i] ^ hash) * 16777619u;
            }
        }
        return hash;
    }
}
