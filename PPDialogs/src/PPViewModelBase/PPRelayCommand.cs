using System;
using System.Windows.Input;

namespace PPViewModelBase {
    /// <summary>
    /// Command that hands Execute and CanExecute to the delegates it is made with.
    /// </summary>
    public class PPRelayCommand : ICommand {
        #region Fields
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;
        #endregion

        public PPRelayCommand( Action<object> execute, Predicate<object> canExecute ) {
            _execute = execute;
            _canExecute = canExecute;
        }

        #region ICommand Implementation
        /// <summary>
        /// Goes through WPF's CommandManager, so bound buttons ask CanExecute again whenever WPF
        /// suggests a requery.
        /// </summary>
        public event EventHandler CanExecuteChanged {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute( object parameter ) {
            return _canExecute( parameter );
        }

        public void Execute( object parameter ) {
            _execute( parameter );
        }
        #endregion
    }
}
