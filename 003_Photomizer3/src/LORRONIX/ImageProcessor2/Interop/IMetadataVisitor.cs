/*
 * Visitor callback set with one method per metadata value type, each receiving the entry's key.
 * Ratios arrive as a numerator and a denominator, dates and times as separate fields, and arrays
 * as an element count followed by the data.
 */
using System.Runtime.InteropServices;

namespace LORRONIX.ImageProcessor2.Interop
{
    [ComImport]
    [Guid("32B35DDB-2F6E-4651-B406-5956E4874B56")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IMetadataVisitor {
        void VisitUInt8(string Key, byte Number);
        void VisitSInt8(string Key, sbyte Number);
        void VisitUInt16(string Key, ushort Number);
        void VisitSInt16(string Key, short Number);
        void VisitUInt32(string Key, uint Number);
        void VisitSInt32(string Key, int Number);
        /// <summary>
        /// Values come as two integers rather than a quotient; for example 1 and 250 stand for
        /// 1/250.
        /// </summary>
        void VisitURatio(string Key, uint Numerator, uint Denominator);
        void VisitSRatio(string Key, int Numerator, int Denominator);
        void VisitFloat32(string Key, float Number);
        void VisitFloat64(string Key, double Number);
        /// <summary>
        /// Year is signed while month and day are unsigned; VisitDateTime uses the same split.
        /// </summary>
        void VisitDate(string Key, int Year, uint Month, uint Day);
        void VisitTime(string Key, uint Hour, uint Minute, uint Second);
        void VisitDateTime(string Key, int Year, uint Month, uint Day,
            uint Hour, uint Minute, uint Second);
        void VisitString(string Key, string Text);
        /// <summary>
        /// SizeParamIndex = 1 points at Count (Key is index 0), so the marshaler sizes Data from
        /// it; a Count of 4 yields a four-element array.
        /// </summary>
        void VisitUInt8Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] Data);
        void VisitSInt8Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] sbyte[] Data);
        void VisitUInt16Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] ushort[] Data);
        void VisitSInt16Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] short[] Data);
        void VisitUInt32Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] uint[] Data);
        void VisitSInt32Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] int[] Data);
        /// <summary>
        /// Rational elements are marshaled through the sequential structs, each holding a numerator
        /// and then a denominator.
        /// </summary>
        void VisitURatioArray(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] URational[] Data);
        void VisitSRatioArray(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] SRational[] Data);
        void VisitFloat32Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] float[] Data);
        void VisitFloat64Array(string Key, uint Count,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] double[] Data);
    }
}
