/*
 * Wraps a metadata visitor held as an untyped object and forwards each typed visit to it,
 * reshaping managed values into the flat arguments IMetadataVisitor takes. Rationals are split
 * into numerator and denominator, DateTime into six components, and arrays go out with an explicit
 * element count. Single values route through the static Forward overloads, while arrays call the
 * interface directly. Release drops the COM reference and clears the field, so later visit calls
 * throw NullReferenceException and GetVisitor returns null.
 */
using LORRONIX.ImageProcessor2.Interop;
using System;

namespace Photomizer3.Interop
{
	internal partial class MetadataVisitorProxy
	{
		/// <summary>
		/// The visitor is stored without a null check, so a null argument only fails at the first
		/// visit.
		/// </summary>
		public MetadataVisitorProxy(IMetadataVisitor visitor)
		{
			this.visitor = visitor;
		}

		public void VisitUInt8(string key, byte value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitSInt8(string key, sbyte value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitUInt16(string key, ushort value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitSInt16(string key, short value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitUInt32(string key, uint value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitSInt32(string key, int value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitURatio(string key, URational value)
		{
			// The rational struct is taken apart here because the visitor receives the two parts
			// as separate arguments.
			Forward(this.visitor, key, value.Numerator, value.Denominator);
		}

		public void VisitSRatio(string key, SRational value)
		{
			Forward(this.visitor, key, value.Numerator, value.Denominator);
		}

		public void VisitFloat32(string key, float value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitFloat64(string key, double value)
		{
			Forward(this.visitor, key, value);
		}

		public void VisitDateTime(string key, DateTime value)
		{
			// Month, day, hour, minute and second are always in small positive ranges, so the uint
			// casts cannot wrap. Milliseconds and Kind are dropped.
			Forward(this.visitor, key, value.Year, (uint)value.Month, (uint)value.Day, (uint)value.Hour, (uint)value.Minute, (uint)value.Second);
		}

		public void VisitString(string key, string value)
		{
			// The cast to object selects the object overload, the one that forwards to
			// VisitString.
			Forward(this.visitor, key, (object)value);
		}

		/// <summary>
		/// The array length is sent alongside the array. A null array throws on values.Length
		/// before the visitor is called.
		/// </summary>
		public void VisitUInt8Array(string key, byte[] values)
		{
			((IMetadataVisitor)this.visitor).VisitUInt8Array(key, (uint)values.Length, values);
		}

		public void VisitSInt8Array(string key, sbyte[] values)
		{
			((IMetadataVisitor)this.visitor).VisitSInt8Array(key, (uint)values.Length, values);
		}

		public void VisitUInt16Array(string key, ushort[] values)
		{
			((IMetadataVisitor)this.visitor).VisitUInt16Array(key, (uint)values.Length, values);
		}

		public void VisitSInt16Array(string key, short[] values)
		{
			((IMetadataVisitor)this.visitor).VisitSInt16Array(key, (uint)values.Length, values);
		}

		public void VisitUInt32Array(string key, uint[] values)
		{
			((IMetadataVisitor)this.visitor).VisitUInt32Array(key, (uint)values.Length, values);
		}

		public void VisitSInt32Array(string key, int[] values)
		{
			((IMetadataVisitor)this.visitor).VisitSInt32Array(key, (uint)values.Length, values);
		}

		public void VisitURatioArray(string key, URational[] values)
		{
			((IMetadataVisitor)this.visitor).VisitURatioArray(key, (uint)values.Length, values);
		}

		public void VisitSRatioArray(string key, SRational[] values)
		{
			((IMetadataVisitor)this.visitor).VisitSRatioArray(key, (uint)values.Length, values);
		}

		public void VisitFloat32Array(string key, float[] values)
		{
			((IMetadataVisitor)this.visitor).VisitFloat32Array(key, (uint)values.Length, values);
		}

		public void VisitFloat64Array(string key, double[] values)
		{
			((IMetadataVisitor)this.visitor).VisitFloat64Array(key, (uint)values.Length, values);
		}

		/// <summary>
		/// Returns the same wrapped object typed as the interface, not a copy.
		/// </summary>
		public IMetadataVisitor GetVisitor()
		{
			return (IMetadataVisitor)this.visitor;
		}

		public void Release()
		{
			// Marshal.ReleaseComObject decrements the runtime callable wrapper's reference count
			// on the visitor.
			ReleaseComObject(this.visitor);
			// Clearing the field stops this proxy from using the object after its reference has
			// been given up.
			this.visitor = null;
		}

		/// <summary>
		/// Each Forward overload casts both the visitor and the key. A key that is not a string, or
		/// a visitor that does not implement the interface, throws InvalidCastException.
		/// </summary>
		internal static void Forward(object visitor, object key, byte Number)
		{
			((IMetadataVisitor)visitor).VisitUInt8((string)key, Number);
		}

		internal static void Forward(object visitor, object key, sbyte Number)
		{
			((IMetadataVisitor)visitor).VisitSInt8((string)key, Number);
		}

		internal static void Forward(object visitor, object key, ushort Number)
		{
			((IMetadataVisitor)visitor).VisitUInt16((string)key, Number);
		}

		internal static void Forward(object visitor, object key, short Number)
		{
			((IMetadataVisitor)visitor).VisitSInt16((string)key, Number);
		}

		internal static void Forward(object visitor, object key, uint Number)
		{
			((IMetadataVisitor)visitor).VisitUInt32((string)key, Number);
		}

		internal static void Forward(object visitor, object key, int Number)
		{
			((IMetadataVisitor)visitor).VisitSInt32((string)key, Number);
		}

		internal static void Forward(object visitor, object key, uint Numerator, uint Denominator)
		{
			((IMetadataVisitor)visitor).VisitURatio((string)key, Numerator, Denominator);
		}

		internal static void Forward(object visitor, object key, int Numerator, int Denominator)
		{
			((IMetadataVisitor)visitor).VisitSRatio((string)key, Numerator, Denominator);
		}

		internal static void Forward(object visitor, object key, float Number)
		{
			((IMetadataVisitor)visitor).VisitFloat32((string)key, Number);
		}

		internal static void Forward(object visitor, object key, double Number)
		{
			((IMetadataVisitor)visitor).VisitFloat64((string)key, Number);
		}

		/// <summary>
		/// Receives the split date from VisitDateTime: the year stays signed and the rest are
		/// unsigned.
		/// </summary>
		internal static void Forward(object visitor, object key, int Year, uint Month, uint Day, uint Hour, uint Minute, uint Second)
		{
			((IMetadataVisitor)visitor).VisitDateTime((string)key, Year, Month, Day, Hour, Minute, Second);
		}

		/// <summary>
		/// A null value passes through the string cast unchanged and reaches VisitString as null.
		/// </summary>
		internal static void Forward(object visitor, object key, object value)
		{
			((IMetadataVisitor)visitor).VisitString((string)key, (string)value);
		}

		/// <summary>
		/// The returned count is the wrapper's remaining reference count. Release ignores it.
		/// </summary>
		internal static int ReleaseComObject(object comObject)
		{
			return System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
		}

		/// <summary>
		/// Typed as object, so every use casts it to IMetadataVisitor at the call.
		/// </summary>
		private object visitor;
	}
}
