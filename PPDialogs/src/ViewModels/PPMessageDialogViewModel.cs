/*
 * Backs a one-button dialog. The button content notifies bindings when it changes, and a lazily
 * created dismiss command raises DialogClosing. Header and message come from the
 * PPMessageViewModel base.
 */
using System.Windows;
using System.Windows.Input;
using PPViewModelBase;

namespace PPDialogs.ViewModels {
    public class PPMessageDialogViewModel : PPMessageViewModel, IPPMessageDialogViewModel {
        #region Fields
        private object _buttonContent;

        private ICommand _dismissDialogCommand;
        #endregion

        #region Properties
        public object ButtonContent {
            get { return _buttonContent; }
            set {
                _buttonContent = value;
                FireOnPropertyChanged("ButtonContent");
            }
        }
        #endregion

        #region DialogClosing Event Implementation
        public event DialogClosingHandler DialogClosing;

        /// <summary>
        /// Always reports true, so a listener cannot tell a dismissal from an acceptance; the
        /// delegate is copied to a local before the null check.
        /// </summary>
        public virtual void OnDialogClosing() {
            DialogClosingHandler handler = DialogClosing;

            if (handler != null) {
                handler.Invoke(new DialogClosingEventArgs(true));
            }
        }
        #endregion

        #region Command Properties
        public ICommand DismissDialogCommand {
            get {
                // Created on first read and cached; it can always execute.
                return _dismissDialogCommand ?? ( _dismissDialogCommand = new PPRelayCommand( c => ExecuteDismissDialogCommand( ), ce => CanExecuteDismissDialogCommand( ) ) );
            }
        }

        private static bool CanExecuteDismissDialogCommand() {
            return true;
        }

        private void ExecuteDismissDialogCommand() {
            OnDialogClosing();
        }
        #endregion

        #region Constructor Overloads
        /// <summary>
        /// Button labels differ by constructor: the parameterless form labels the button Content,
        /// while the header-only and header-plus-message forms label it Dismiss. The header-only
        /// form also leaves the message empty.
        /// </summary>
        public PPMessageDialogViewModel()
            : this( "Header", "Message", "Content" ) {
        }

        public PPMessageDialogViewModel(string header)
            : this(header, "", "Dismiss") {
        }

        public PPMessageDialogViewModel(string header, string message)
            : this(header, message, "Dismiss") {
        }

        public PPMessageDialogViewModel( string header, string message, object buttonContent)
            : base( header, message ) {
            ButtonContent = buttonContent;
        }
        #endregion
    }
}
