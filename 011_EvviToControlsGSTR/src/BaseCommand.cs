using System;
using System.Windows.Input;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Command that runs the given action with the command parameter (GSTR2Upload.Delete hands
    /// the grid's delete to OnDeleteClicked); it can always run.
    /// </summary>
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
