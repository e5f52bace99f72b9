using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Photomizer3.Common
{
    /// <summary>
    /// A command that runs the given delegates and lets the CommandManager
    /// re-query its CanExecute status.
    /// </summary>
    internal class StandardCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        /// <summary>
        /// Initializes a new instance of the StandardCommand class.
        /// </summary>
        /// <param name="execute">The delegate that executes the command.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the StandardCommand class.
        /// </summary>
        /// <param name="execute">The delegate that executes the command.</param>
        /// <param name="canExecute">The delegate that determines whether the command can execute in its current state.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Checking here means Execute can call the delegate without testing for null.
            if (execute == null)
                throw new ArgumentNullException("execute");
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter)
        {
            // Without a predicate, the command is always executable.
            if (canExecute == null)
                return true;
            return canExecute(parameter);
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers go straight to CommandManager.RequerySuggested, so WPF re-queries
            // CanExecute on its own input and focus changes, and this class never raises the event
            // itself. CommandManager keeps only weak references to these handlers, so a subscriber
            // must hold its own reference to the delegate.
            [MethodImpl(MethodImplOptions.NoInlining)] add { CommandManager.RequerySuggested += value; }
            [MethodImpl(MethodImplOptions.NoInlining)] remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter)
        {
            // Any exception from the delegate propagates to the caller.
            execute(parameter);
        }
    }
}
