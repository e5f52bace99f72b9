/*
 * Seek origins and 32-bit rational pairs laid out sequentially for interop.
 */
using System.Runtime.InteropServices;

namespace LORRONIX.ImageProcessor2.Interop
{
    public enum SeekOrigin {
        /// <summary>
        /// Begin is -1, unlike in System.IO.SeekOrigin, so casting between the two enums mismaps
        /// origins.
        /// </summary>
        Begin = -1,
        Current = 0,
        End = 1
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SRational {
        public int Numerator;
        public int Denominator;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct URational {
        public uint Numerator;
        public uint Denominator;
    }
}
