using System;


namespace Ralbevel.Mvvm {
	/// <summary>
	/// Allows for calling back into a UI component
	/// </summary>
	public class ActionIdentifier {
		/// <summary>
		/// Gets or sets the action
		/// </summary>
		public WeakReferenceAction Action {
			// Null until assigned; nothing here checks the action or the code.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the identification code
		/// </summary>
		public string IdentificationCode {
			get;
			set;
		}
	}
}
