/*
 * Wraps an Action as a WPF ICommand. Execute runs the action and ignores its parameter, CanExecute
 * always returns true, and CanExecuteChanged drops its handlers because the state never changes.
 */
using System;
using System.Windows.Input;

namespace PhoenixSQL.Commands
{
    /// <summary>A command that runs an action; it can always execute.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action action;

        public DelegateCommand(Action action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            action();
        }
    }
}
