// Stand-in for the composite application library's delegate commands: ICommands that run an
// action and ask a predicate whether they can run.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _executeMethod;
        private readonly Func<T, bool> _canExecuteMethod;

        /// <summary>
        /// With no predicate the command can always run.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecuteMethod == null || _canExecuteMethod(Convert(parameter));
        }

        public void Execute(object parameter)
        {
            _executeMethod(Convert(parameter));
        }

        /// <summary>
        /// Tells bound controls to ask CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private static T Convert(object parameter)
        {
            return parameter == null ? default(T) : (T)parameter;
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod)
            : base(parameter => executeMethod(), null)
        {
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");
        }
    }
}
