using System;
using System.Reflection;
using System.Collections.Generic;


namespace Ralbevel.Mvvm {
	/// <summary>
	/// A class that can be used to locate viewmodels throughout the application without having to create dependency issues between projects.
	/// <para>
	/// Every class in the loaded assemblies that carries a <see cref="LocatorAttribute"/> is instantiated through reflection and
	/// registered under the name given in the attribute. Other viewmodels can be registered with the desired key.
	/// </para>
	/// </summary>
	public class ViewModelLocator : ILocator {
		/// <summary>
		/// The collection of key/viewmodels
		/// </summary>
		private Dictionary<string, object> _viewModels;

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewModelLocator"/> class
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ViewModelLocator() {
			_viewModels = new Dictionary<string, object>();
			try { ViewModelLocator_LoadViewModels(); } catch (Exception e) { throw e; }
		}

		#region ILocator implementation

		/// <summary>
		/// Register the viewmodel with the desired key
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Register(string name, object viewModel) {
			if (string.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name");
			}

			if (_viewModels.ContainsKey(name)) {
				throw new Exception(string.Format("A viewmodel with the key {0} already exists.", name));
			}

			_viewModels.Add(name, viewModel);
		}

		/// <summary>
		/// Gets the registered viewmodels
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object GetInstance(string name) {
			if (_viewModels.ContainsKey(name)) {
				return _viewModels[name];
			}

			return null;
		}

		/// <summary>
		/// Gets the viewmodel by key
		/// </summary>
		public object this[string name] {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get {
				return GetInstance(name);
			}
		}

		/// <summary>
		/// Clears all the viewmodels out of memory
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Reset() {
			_viewModels.Clear();
			ViewModelLocator_LoadViewModels();
		}

		#endregion

		#region private methods

		/// <summary>
		/// Inits all the viewmodels in the application that are defined with the LocatorAttribute
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ViewModelLocator_LoadViewModels() {
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			for (int j = 0; j < assemblies.Length; j++) {
				Type[] types = assemblies[j].GetTypes();

				for (int i = 0; i < types.Length; i++) {
					Type t = types[i];
					object[] atts = t.GetCustomAttributes(true);

					for (int k = 0; k < atts.Length; k++) {
						LocatorAttribute locatorAttribute = atts[k] as LocatorAttribute;
						if (locatorAttribute != null) {
							if (!_viewModels.ContainsKey(locatorAttribute.Name)) {
								// The viewmodel is registered by the name attribute defined on the view
								// To override this registration in code behind, call register method with desired name
								object viewModel = Activator.CreateInstance(t);
								_viewModels.Add(locatorAttribute.Name, viewModel);
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
