/*
 * Builds a name-to-value dictionary from metadata handed over through visitor callbacks. Each
 * storing Visit method boxes its value and adds it under its key to the Metadata dictionary, which
 * the constructor creates empty. Date, time and date-time values are converted to DateTime first.
 * Every store uses Dictionary.Add, so a key visited twice throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LORRONIX.ImageProcessor2.Interop;

namespace PhotoMizer3.Images
{
	internal class MetadataCollector : IMetadataVisitor
	{
		/// <summary>
		/// Values are boxed as the type the Visit method received, so readers must cast back to
		/// that type: a UInt16 entry comes back as ushort, not int.
		/// </summary>
		public Dictionary<string, object> Metadata;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitUInt8(string key, byte value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSInt8(string key, sbyte value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitUInt16(string key, ushort value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSInt16(string key, short value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitUInt32(string key, uint value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSInt32(string key, int value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitURatio(string key, uint numerator, uint denominator)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSRatio(string key, int numerator, int denominator)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitFloat32(string key, float value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitFloat64(string key, double value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitDate(string key, int year, uint month, uint day)
		{
			// A date whose year, month and day are all zero is skipped. Any other combination goes
			// to the DateTime constructor, which throws ArgumentOutOfRangeException for year 0 or
			// for a month such as 13.
			if (year == 0 && month == 0 && day == 0)
				return;
			// The checked casts throw OverflowException for a month or day above int.MaxValue
			// rather than wrapping to a negative number.
			Metadata.Add(key, new DateTime(year, checked((int)month), checked((int)day)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitTime(string key, uint hour, uint minute, uint second)
		{
			// A time alone is stored on 1 January of year 1, so only its TimeOfDay carries
			// meaning. Hour 24 or minute 60 makes the constructor throw.
			Metadata.Add(key, new DateTime(1, 1, 1, checked((int)hour), checked((int)minute), checked((int)second)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitDateTime(string key, int year, uint month, uint day, uint hour, uint minute, uint second)
		{
			// The time parts are not checked here, so an entry with a zero date and a nonzero time
			// is also skipped.
			if (year == 0 && month == 0 && day == 0)
				return;
			Metadata.Add(key, new DateTime(year, checked((int)month), checked((int)day), checked((int)hour), checked((int)minute), checked((int)second)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitString(string key, string value)
		{
			Metadata.Add(key, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitUInt8Array(string key, uint count, byte[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSInt8Array(string key, uint count, sbyte[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitUInt16Array(string key, uint count, ushort[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSInt16Array(string key, uint count, short[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitUInt32Array(string key, uint count, uint[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSInt32Array(string key, uint count, int[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitURatioArray(string key, uint count, URational[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitSRatioArray(string key, uint count, SRational[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitFloat32Array(string key, uint count, float[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void VisitFloat64Array(string key, uint count, double[] values)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataCollector()
		{
			Metadata = new Dictionary<string, object>();
		}
	}
}
