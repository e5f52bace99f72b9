using System;
using System.Windows.Input;


namespace Ralbevel.Mvvm {
	/// <summary>
	/// A command whose sole purpose is to relay its functionality to other objects by invoking delegates. The default return value for the <see cref="CanExecute" />
	/// method is 'true'. This class allows you to accept command parameters in the <see cref="Execute"/> and <see cref="CanExecute"/> callback methods.
	/// </summary>
	public class RelayCommand : ICommand {
		/// <summary>
		/// The execute action
		/// </summary>
		private readonly Action<object> execute;
		/// <summary>
		/// The can execute action
		/// </summary>
		private readonly Predicate<object> canExecute;

		/// <summary>
		/// Initializes a new instance of the <see cref="RelayCommand" /> class. Creates a new command that can always execute.
		/// </summary>
		/// <param name="execute">The execution logic.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RelayCommand(Action<object> execute)
			: this(execute, null) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelayCommand" /> class.
		/// </summary>
		/// <param name="execute">The execution logic.</param>
		/// <param name="canExecute">The can excecute logic.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RelayCommand(Action<object> execute, Predicate<object> canExecute) {
			// Fails at construction so a missing delegate cannot surface later as a null call
			// inside Execute.
			if (execute == null) { 
				throw new ArgumentNullException("execute"); 
			}

			this.execute = execute;
			// A null predicate is allowed and means the command is always enabled.
			this.canExecute = canExecute;
		}

		/// <summary>
		/// Defines the method that determines whether the command can execute in its current state.
		/// </summary>
		/// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
		/// <returns>true if this command can be executed; otherwise, false.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool CanExecute(object parameter) {
			// With no predicate, this returns true, matching the single-argument constructor.
			if (this.canExecute == null) { 
				return true; 
			}

			// The parameter is passed through unchanged, including null.
			return this.canExecute(parameter);
		}

		/// <summary>
		/// Occurs when changes occur that affect whether or not the command should execute.
		/// </summary>
		public event EventHandler CanExecuteChanged {
			// Handlers are attached to the static CommandManager.RequerySuggested, so WPF decides
			// when CanExecute is re-queried; this class never raises the event itself.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add { CommandManager.RequerySuggested += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove { CommandManager.RequerySuggested -= value; }
		}

		/// <summary>
		/// Defines the method to be called when the command is invoked.
		/// </summary>
		/// <param name="parameter">Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Execute(object parameter) {
			// CanExecute is not consulted here, so a direct call to Execute runs even when the
			// predicate would return false; exceptions from the delegate reach the caller.
			this.execute(parameter);
		}
	}
}
