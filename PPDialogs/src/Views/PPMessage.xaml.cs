/*
 * Code-behind for a message window with no buttons or closing logic of its own. It shows a message
 * model in its group box, hides the state control, and leaves closing to the caller. DialogResult
 * is stored privately unless the window was opened through this class's ShowDialog, which routes
 * it to the base Window property.
 */
using System.Windows;
using PPDialogs.ViewModels;

namespace PPDialogs.Views {
    public partial class PPMessage {
        #region Fields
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

        #region Constructor Options
        public PPMessage()
            : this( new PPMessageViewModel( ) ) {
        }

        public PPMessage( string header )
            : this( new PPMessageViewModel( header ) ) {
        }

        public PPMessage( string header, string message )
            : this( new PPMessageViewModel( header, message ) ) {
        }
        #endregion

        /// <summary>
        /// Subscribes to nothing on the model, because the message contract has no closing event.
        /// </summary>
        public PPMessage( IPPMessageViewModel messageViewModel ) {
            InitializeComponent( );

            Owner = Application.Current.MainWindow;

            Loaded += PPDialogWindow_Loaded;

            DataContext = messageViewModel;
            ContentPresenterGroupBox.Content = messageViewModel;

            DisableStateControl();
        }

        private static void PPDialogWindow_Loaded( object sender, RoutedEventArgs e ) {
            e.Handled = true;
        }

        public void DisableStateControl() {
            StateControl.IsEnabled = false;
            StateControl.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the state control again; the constructor hides it.
        /// </summary>
        public void EnableStateControl() {
            StateControl.IsEnabled = true;
            StateControl.Visibility = Visibility.Visible;
        }

        #region Windows Hijackery
        /// <summary>
        /// Flags modal use first; it is reached only through a PPMessage reference.
        /// </summary>
        public new bool? ShowDialog( ) {
            IsDialog = true;
            return base.ShowDialog( );
        }
        #endregion
    }
}
