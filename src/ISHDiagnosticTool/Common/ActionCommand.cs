/*
 * Adapts a parameterless action and a parameterless predicate to WPF's ICommand; CanExecute and
 * Execute both ignore the command parameter.
 */
using System;
using System.Windows.Input;

namespace ISHDiagnosticTool.Common
{
    public class ActionCommand : ICommand
    {
        private readonly Action _execActionFunc;
        private readonly Func<bool> _canExecFunc;

        public ActionCommand(Action execAction, Func<bool> canExecFunc)
        {
            _execActionFunc = execAction;
            _canExecFunc = canExecFunc;
        }


        /// <summary>
        /// Subscribing hooks CommandManager.RequerySuggested, so WPF re-queries CanExecute on its
        /// own input events.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecFunc();
        }

        public void Execute(object parameter)
        {
            _execActionFunc();
        }
    }
}
