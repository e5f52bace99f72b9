/*
 * Wraps a delegate as a WPF ICommand, where Execute hands the parameter to the stored action and
 * CanExecute asks the optional predicate. The command raises no change notice itself. Subscribers
 * go to CommandManager.RequerySuggested, so WPF re-queries CanExecute whenever it suggests a
 * requery.
 */
namespace PhotoMizer3.Infrastructure
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;

    internal class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null action fails at construction so Execute never has to check it. A null
            // predicate is allowed instead.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            this.execute = execute;
            this.canExecute = canExecute;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter)
        {
            if (this.canExecute == null)
            {
                // Without a predicate the command is always enabled.
                return true;
            }
            return this.canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                CommandManager.RequerySuggested += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
