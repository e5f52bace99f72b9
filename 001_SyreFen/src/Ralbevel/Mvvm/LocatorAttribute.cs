using System;


namespace Ralbevel.Mvvm {
	/// <summary>
	/// Defines a locator attribute
	/// </summary>
	public class LocatorAttribute : Attribute {
		/// <summary>
		/// The name for a viewmodel
		/// </summary>
		private string name;

		/// <summary>
		/// Gets or sets the name for a viewmodel
		/// </summary>
		public string Name {
			// Name has a public setter, so attribute usage can also set it as a named argument.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return name; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { name = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LocatorAttribute"/> class
		/// </summary>
		/// <param name="name">The name of the viewmodel</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LocatorAttribute(string name) {
			// Stored as given; nothing here rejects a null or empty name.
			Name = name;
		}
	}
}
