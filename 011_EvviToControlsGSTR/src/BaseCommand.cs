// Written from its caller (GSTR2Upload's Delete command): a command that runs the given action with
// the command parameter; it can always run.
using System;
using System.Windows.Input;

namespace EvviTo.Controls.GSTR
{
    public class BaseCommand : ICommand
    {
        private readonly Action<object> execute;

        public BaseCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
