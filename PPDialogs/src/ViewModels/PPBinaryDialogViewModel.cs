/*
 * Backs a yes/no dialog. Two label properties notify bindings when they change, and two lazily
 * built commands turn a button press into a DialogClosing event carrying true for accept and false
 * for reject. Header and message storage come from the PPMessageViewModel base. What closing means
 * is left to whoever subscribes to DialogClosing; with no subscriber, pressing either button has
 * no visible effect.
 */
using System.Windows.Input;
using PPViewModelBase;

namespace PPDialogs.ViewModels {
    public class PPBinaryDialogViewModel : PPMessageViewModel, IPPBinaryDialogViewModel {
        #region Fields
        private string _button1Content;
        private string _button2Content;

        private ICommand _acceptDialogCommand;
        private ICommand _rejectDialogCommand;
        #endregion

        #region Properties
        public string Button1Content {
            get { return _button1Content; }
            set {
                _button1Content = value;
                FireOnPropertyChanged("Button1Content");
            }
        }

        public string Button2Content {
            get { return _button2Content; }
            set {
                _button2Content = value;
                FireOnPropertyChanged("Button2Content");
            }
        }
        #endregion

        #region DialogClosing Event Implementation
        public event DialogClosingHandler DialogClosing;

        /// <summary>
        /// Copies the delegate to a local before the null check, so the check and the call see the
        /// same handler list even if a handler unsubscribes in between.
        /// </summary>
        public virtual void OnDialogClosing( bool dialogResult ) {
            DialogClosingHandler handler = DialogClosing;

            if ( handler != null ) {
                handler.Invoke( new DialogClosingEventArgs( dialogResult ) );
            }
        }
        #endregion

        #region Command Properties
        public ICommand AcceptDialogCommand {
            get {
                // The command is built on first read and cached, so every binding shares one
                // instance; it can always execute.
                return _acceptDialogCommand ?? ( _acceptDialogCommand = new PPRelayCommand( c => ExecuteAcceptDialogCommand( ), ce => CanExecuteAcceptDialogCommand( ) ) );
            }
        }

        private bool CanExecuteAcceptDialogCommand( ) {
            return true;
        }

        private void ExecuteAcceptDialogCommand( ) {
            OnDialogClosing( true );
        }

        public ICommand RejectDialogCommand {
            get {
                return _rejectDialogCommand ?? ( _rejectDialogCommand = new PPRelayCommand( c => ExecuteRejectDialogCommand( ), ce => CanExecuteRejectDialogCommand( ) ) );
            }
        }

        private bool CanExecuteRejectDialogCommand( ) {
            return true;
        }

        private void ExecuteRejectDialogCommand( ) {
            OnDialogClosing( false );
        }
        #endregion

        #region Constructor Options
        /// <summary>
        /// The parameterless form uses placeholder header and message text, and Yes and No are the
        /// labels unless the four-argument constructor supplies others.
        /// </summary>
        public PPBinaryDialogViewModel()
            : this( "Header", "Message", "Yes", "No" ) {
        }

        /// <summary>
        /// With only a header, the message is empty rather than the placeholder text.
        /// </summary>
        public PPBinaryDialogViewModel( string header )
            : this( header, "", "Yes", "No" ) {
        }

        public PPBinaryDialogViewModel( string header, string message )
            : this( header, message, "Yes", "No" ) {
        }

        /// <summary>
        /// Labels are set through the properties, so change notifications fire even during
        /// construction.
        /// </summary>
        public PPBinaryDialogViewModel( string header,  string message, string button1Content, string button2Content)
            : base( header, message ) {
            Button1Content = button1Content;
            Button2Content = button2Content;
        }
        #endregion
    }
}
