/*
 * ICommand adapters built from delegates. A view-model sets ExecuteHandler and, optionally,
 * CanExecuteHandler, then calls FireCanExecuteChanged whenever the answer may have changed so that
 * bound controls query it again. The generic form hands the command parameter to both handlers as
 * a T.
 */
using System;
using System.Windows.Input;

namespace Ice.Components
{
    public class ModelCommand : ICommand
    {
        public Func<bool> CanExecuteHandler { get; set; }
        public Action ExecuteHandler { get; set; }

        /// <summary>
        /// The explicit interface event adds and removes its subscribers in this public field,
        /// which FireCanExecuteChanged then invokes.
        /// </summary>
        public EventHandler CanExecuteChanged;

        event EventHandler ICommand.CanExecuteChanged
        {
            add { CanExecuteChanged += value; }
            remove { CanExecuteChanged -= value; }
        }

        void ICommand.Execute(object parameter)
        {
            if (ExecuteHandler != null)
                ExecuteHandler();
        }

        public void FireCanExecuteChanged()
        {
            // Copying to a local prevents a handler removed between the null check and the call
            // from causing a null invocation.
            var eh = CanExecuteChanged;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            // Without a CanExecuteHandler the command is always executable; the parameter is
            // ignored.
            return CanExecuteHandler == null || CanExecuteHandler();
        }
    }

    public class ModelCommand<T> : ICommand where T : class
    {
        public Func<T, bool> CanExecuteHandler { get; set; }
        public Action<T> ExecuteHandler { get; set; }

        public EventHandler CanExecuteChanged;

        #region ICommand Members

        event EventHandler ICommand.CanExecuteChanged
        {
            add { CanExecuteChanged += value; }
            remove { CanExecuteChanged -= value; }
        }

        void ICommand.Execute(object parameter)
        {
            // This is a direct cast: null passes through, but a parameter that is not a T throws
            // InvalidCastException.
            if (ExecuteHandler != null)
                ExecuteHandler((T)parameter);
        }

        public void FireCanExecuteChanged()
        {
            var eh = CanExecuteChanged;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            // Unlike Execute's cast, 'as' passes a parameter of the wrong type to the handler as
            // null.
            return CanExecuteHandler == null || CanExecuteHandler(parameter as T);
        }
        #endregion
    }
}
