using System.Collections.Generic;
using System.Linq;
using CommandLineParsing;

namespace Ralbevel.Commandline {

	public class Parameter {
		#region Networks
		public int Index { get;
			private set; }

		/// <summary>
		/// Keeps the given sequence rather than copying it, so every property below enumerates it
		/// again on each read.
		/// </summary>
		internal Parameter( IEnumerable<CommandLineChar> charContexts, int index ) {
			this.Index = index;
			this.charContexts_ = charContexts;
		}
		#endregion Networks

		#region Premises
		#endregion Premises

		#region Conclusions
		public override string ToString() {
			return this.Brutto;
		}
		#endregion Conclusions

		#region Constants
		#endregion Constants

		#region Values
		/// <summary>
		/// Joins the values of all chars, literal or not, while Netto keeps only the literal ones.
		/// </summary>
		public string Brutto { get {
			return new string( charContexts_.Select( c => c.Value ).ToArray() );
		} }
		public string Netto { get {
			return new string( charContexts_.Where( c => c.IsLiteral() ).Select( c => c.Value ).ToArray() );
		} }
		/// <summary>
		/// With no assignment char, the whole literal text is the key. Otherwise only the literal
		/// chars before the assignment index count.
		/// </summary>
		public string Key { get {
			if ( !this.HasValue )
				return ( this.Netto );
			return new string( charContexts_.Take( this.LastKeyValueIndex ).Where( c => c.IsLiteral() ).Select( c => c.Value ).ToArray() );
		} }
		public bool HasValue { get {
			return ( 0 <= this.LastKeyValueIndex );
		} }
		/// <summary>
		/// Null means there is no assignment char, and an assignment at the end gives an empty
		/// string. Example: an assignment at index 3 gives Key from indexes 0–2 and Value from
		/// index 4 on.
		/// </summary>
		public string Value { get {
			if ( !this.HasValue )
				return ( null );
			return new string( charContexts_.Skip( this.LastKeyValueIndex + 1 ).Where( c => c.IsLiteral() ).Select( c => c.Value ).ToArray() );
		} }
		#endregion Values

		#region Attributes
		/// <summary>
		/// Scans from the start and returns the index of the first assignment char, or -1 when
		/// there is none, which HasValue tests.
		/// </summary>
		private int LastKeyValueIndex {
			get {
				for ( var index = 0; index < charContexts_.Count(); index++ ) {
					if ( charContexts_.ElementAt( index ).IsAssignment() )
						return ( index );
				}
				return ( -1 );
			}
		}
		#endregion Attributes

		#region Fields
		private readonly IEnumerable<CommandLineChar> charContexts_;
		#endregion Fields
	}
}
