using System;


namespace Ralbevel.Mvvm {
	/// <summary>
	/// Provides access to the locator that is currently registered for the application
	/// </summary>
	public static class ObjectLocator {
		/// <summary>
		/// The registered locator
		/// </summary>
		private static ILocator current;

		/// <summary>
		/// Gets the registered locator
		/// </summary>
		public static ILocator Current {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return current; }
		}

		/// <summary>
		/// Initializes the <see cref="ObjectLocator"/> class with a <see cref="ViewModelLocator"/>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static ObjectLocator() {
			// Runs once, before Current is first read, so a locator is always present even if
			// Register is never called.
			current = new ViewModelLocator();
		}

		/// <summary>
		/// Replaces the registered locator
		/// </summary>
		/// <param name="locatorToRegister">The locator to use from now on</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void Register(ILocator locatorToRegister) {
			// Rejecting null keeps Current non-null, since this method and the static constructor
			// are the only writers.
			if (locatorToRegister == null) {
				throw new ArgumentNullException();
			}

			// Affects every later read of Current; objects already obtained from the old locator
			// are not touched.
			current = locatorToRegister;
		}
	}
}
