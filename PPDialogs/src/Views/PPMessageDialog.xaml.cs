/*
 * Code-behind for a one-button window. It binds a message dialog model, and when the model raises
 * DialogClosing it records the result, raises its own parameterless Dismissed event, then closes.
 * Dismissed lets code that holds only the window learn of the dismissal without touching the
 * model. DialogResult is kept in a private field unless the window was opened through this class's
 * ShowDialog, which sets IsDialog so the value goes to the base Window property instead.
 */
using System.Windows;
using PPDialogs.ViewModels;
using Elysium.Controls;

namespace PPDialogs.Views {
    public partial class PPMessageDialog {
        #region Fields
        private readonly IPPMessageDialogViewModel _messageDialogViewModel;

        private bool? _dialogResult;
        #endregion

        #region Properties
        public bool IsDialog { get; private set; }

        public new bool? DialogResult {
            get {
                return IsDialog ? ( ( Window )this ).DialogResult : _dialogResult;
            }
            set {
                if ( IsDialog ) {
                    ( ( Window )this ).DialogResult = value;
                } else {
                    _dialogResult = value;
                }
            }
        }
        #endregion

        #region Dismissed Event Implementation
        public event DismissedEventHandler Dismissed;

        public virtual void OnDismissed() {
            DismissedEventHandler handler = Dismissed;

            if (handler != null) {
                handler.Invoke();
            }
        }
        #endregion

        #region Constructor Options
        public PPMessageDialog()
            : this( new PPMessageDialogViewModel( ) ) {
        }

        public PPMessageDialog( string header )
            : this( new PPMessageDialogViewModel( header ) ) {
        }

        public PPMessageDialog( string header, string message )
            : this( new PPMessageDialogViewModel( header, message ) ) {
        }

        public PPMessageDialog( string header, string message, object buttonContent)
            : this( new PPMessageDialogViewModel( header, message, buttonContent ) ) {
        }
        #endregion

        /// <summary>
        /// The model is subscribed and set as data context before InitializeComponent, so bindings
        /// in the markup find it as soon as they are created.
        /// </summary>
        public PPMessageDialog( IPPMessageDialogViewModel messageDialogViewModel ) {
            _messageDialogViewModel = messageDialogViewModel;
            _messageDialogViewModel.DialogClosing += MessageDialogViewModel_DialogClosing;
            DataContext = _messageDialogViewModel;

            Owner = Application.Current.MainWindow;

            Loaded += PPDialogWindow_Loaded;

            InitializeComponent( );

            ContentPresenterGroupBox.Content = _messageDialogViewModel;

            DisableStateControl();
            EnableButtonPanel();
        }

        private static void PPDialogWindow_Loaded( object sender, RoutedEventArgs e ) {
            e.Handled = true;
        }

        /// <summary>
        /// The result is set before Dismissed fires so its handlers can read it, and both happen
        /// before Close.
        /// </summary>
        private void MessageDialogViewModel_DialogClosing( DialogClosingEventArgs dialogClosingEventArgs ) {
            DialogResult = dialogClosingEventArgs.DialogResult;
            OnDismissed();
            Close();
        }

        public void DisableStateControl() {
            StateControl.IsEnabled = false;
            StateControl.Visibility = Visibility.Hidden;
        }

        public void EnableStateControl() {
            StateControl.IsEnabled = true;
            StateControl.Visibility = Visibility.Visible;
        }

        public void DisableButtonPanel() {
            ButtonPanel.IsEnabled = false;
            ButtonPanel.Visibility = Visibility.Hidden;
        }

        public void EnableButtonPanel() {
            ButtonPanel.IsEnabled = true;
            ButtonPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Only the message can be replaced through this class; there is no header counterpart
        /// here.
        /// </summary>
        public void DisplayNewMessage(string newMessage) {
            _messageDialogViewModel.Message = newMessage;
        }

        #region Windows Hijackery
        /// <summary>
        /// Flags modal use before opening; it is reached only through a PPMessageDialog reference.
        /// </summary>
        public new bool? ShowDialog() {
            IsDialog = true;
            return base.ShowDialog();
        }
        #endregion
    }

    /// <summary>
    /// Carries no arguments; read the window's DialogResult for the outcome.
    /// </summary>
    public delegate void DismissedEventHandler();
}
