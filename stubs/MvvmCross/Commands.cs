// Stands in for MvvmCross commands (MvvmCross is not served here): written from Belnenor's callers.
// Only Action overloads: lambdas whose value is a Task must bind to Action, as the callers expect.
using System;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public class MvxCommand : ICommand
    {
        readonly Action execute;

        public MvxCommand(Action execute) => this.execute = execute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute();
    }

    public class MvxCommand<T> : ICommand
    {
        readonly Action<T> execute;

        public MvxCommand(Action<T> execute) => this.execute = execute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter == null ? default : (T)parameter);
    }
}
