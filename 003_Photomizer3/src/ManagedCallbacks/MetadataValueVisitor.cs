/*
 * Defines a visitor base for typed metadata entries, with one public virtual method per value
 * kind: bytes, 16- and 32-bit integers (signed and unsigned), unsigned and signed rationals,
 * single and double floats, dates, strings, and arrays of the numeric and rational kinds. Each
 * method takes the entry's key and value and does nothing by default. A subclass overrides only
 * the kinds it wants, and every other kind goes through with no effect.
 */
namespace ManagedCallbacks
{
	internal partial class MetadataValueVisitor
	{
		/// <summary>
		/// NoInlining stops the JIT from inlining the method, so each call stays a real call.
		/// Because the body is empty, a byte entry does nothing unless a subclass overrides this
		/// method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitByte(string key, byte value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitSByte(string key, sbyte value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitUInt16(string key, ushort value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitInt16(string key, short value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitUInt32(string key, uint value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitInt32(string key, int value)
		{
		}

		/// <summary>
		/// The rational arrives as the interop URational value unchanged. Nothing here converts it
		/// to a float or double.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitURational(string key, LORRONIX.ImageProcessor2.Interop.URational value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitSRational(string key, LORRONIX.ImageProcessor2.Interop.SRational value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitSingle(string key, float value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitDouble(string key, double value)
		{
		}

		/// <summary>
		/// The DateTime is passed on as given, and its Kind is not changed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitDateTime(string key, System.DateTime value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitString(string key, string value)
		{
		}

		/// <summary>
		/// Arrays are passed by reference, so an override that writes to the elements changes the
		/// caller's array. A null value reaches the override unchecked.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitByteArray(string key, byte[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitSByteArray(string key, sbyte[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitUInt16Array(string key, ushort[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitInt16Array(string key, short[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitUInt32Array(string key, uint[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitInt32Array(string key, int[] value)
		{
		}

		/// <summary>
		/// Array overloads are separate methods from their scalar forms. Overriding VisitURational
		/// does not cover URational arrays, so this method must be overridden as well.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitURationalArray(string key, LORRONIX.ImageProcessor2.Interop.URational[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitSRationalArray(string key, LORRONIX.ImageProcessor2.Interop.SRational[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitSingleArray(string key, float[] value)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void VisitDoubleArray(string key, double[] value)
		{
		}

		/// <summary>
		/// The constructor sets nothing up, so a subclass constructor has no base state to
		/// initialise.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MetadataValueVisitor()
		{
		}

		/// <summary>
		/// Returns the constant true from a call that is not inlined, so the result is not folded
		/// into a constant where it is called.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		/// <summary>
		/// Same as AlwaysTrue but returns the constant false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}
	}
}
