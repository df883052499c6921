/*
 * A minimal ICommand that runs a parameterless action and ignores the command parameter. Without a
 * predicate it can always execute. Bound controls re-check CanExecute whenever WPF's
 * CommandManager raises RequerySuggested.
 */
using System;
using System.Windows.Input;

namespace SoldeRo.ViewModel
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// A null predicate means the command is always enabled.
        /// </summary>
        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;
        public void Execute(object parameter) => _execute();
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}
