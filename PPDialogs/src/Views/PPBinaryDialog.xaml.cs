/*
 * Code-behind for the yes/no window. It takes a binary dialog model, makes it both the data
 * context and the group box content, and closes itself when the model raises DialogClosing,
 * recording the model's result first. DialogResult is shadowed: values go to the base Window
 * property only after this class's ShowDialog has set IsDialog, and otherwise a private field
 * holds them. Calling ShowDialog through a Window reference bypasses that method and leaves
 * IsDialog false.
 */
using System.Windows;
using Elysium.Controls;
using PPDialogs.ViewModels;

namespace PPDialogs.Views {
    public partial class PPBinaryDialog {
        #region Fields
        private readonly IPPBinaryDialogViewModel _binaryDialogViewModel;

        private bool? _dialogResult;
        #endregion

        #region Properties
        public bool IsDialog { get; private set; }

        /// <summary>
        /// Setting Window.DialogResult on a window not shown modally throws
        /// InvalidOperationException. This split avoids that by keeping the value locally for
        /// modeless use.
        /// </summary>
        public new bool? DialogResult {
            get {
                return IsDialog ? ( ( Window ) this ).DialogResult : _dialogResult;
            }
            set {
                if ( IsDialog ) {
                    ( ( Window ) this ).DialogResult = value;
                } else {
                    _dialogResult = value;
                }
            }
        }
        #endregion

        #region Constructor Options
        public PPBinaryDialog()
            : this( new PPBinaryDialogViewModel( ) ) {
        }

        public PPBinaryDialog( string header )
            : this( new PPBinaryDialogViewModel( header ) ) {
        }

        public PPBinaryDialog( string header, string message )
            : this( new PPBinaryDialogViewModel( header, message ) ) {
        }
        #endregion

        public PPBinaryDialog( IPPBinaryDialogViewModel binaryDialogViewModel ) {
            InitializeComponent( );

            // Owner is whatever main window the application has at construction time, so the
            // dialog stays above that window and closes with it.
            Owner = Application.Current.MainWindow;

            Loaded += PPDialogWindow_Loaded;

            _binaryDialogViewModel = binaryDialogViewModel;
            _binaryDialogViewModel.DialogClosing += BinaryDialogViewModel_DialogClosing;

            DataContext = _binaryDialogViewModel;
            ContentPresenterGroupBox.Content = _binaryDialogViewModel;

            DisableStateControl( );
            EnableButtonPanel( );
        }

        private static void PPDialogWindow_Loaded( object sender, RoutedEventArgs e ) {
            e.Handled = true;
        }

        private void BinaryDialogViewModel_DialogClosing( DialogClosingEventArgs dialogClosingEventArgs ) {
            // The result is stored before Close, so it is in place for code that reads
            // DialogResult after the window has closed.
            DialogResult = dialogClosingEventArgs.DialogResult;
            Close( );
        }

        public void DisableStateControl( ) {
            StateControl.IsEnabled = false;
            StateControl.Visibility = Visibility.Hidden;
        }

        public void EnableStateControl( ) {
            StateControl.IsEnabled = true;
            StateControl.Visibility = Visibility.Visible;
        }

        public void DisableButtonPanel( ) {
            ButtonPanel.IsEnabled = false;
            ButtonPanel.Visibility = Visibility.Hidden;
        }

        public void EnableButtonPanel( ) {
            ButtonPanel.IsEnabled = true;
            ButtonPanel.Visibility = Visibility.Visible;
        }

        public void DisplayNewMessage( string newMessage ) {
            _binaryDialogViewModel.Message = newMessage;
        }

        public void DisplayNewHeader( string newHeader ) {
            _binaryDialogViewModel.Header = newHeader;
        }

        #region Windows Hijackery
        /// <summary>
        /// Hides Window.ShowDialog to flag modal use before the window opens, so later DialogResult
        /// writes reach the base property.
        /// </summary>
        public new bool? ShowDialog( ) {
            IsDialog = true;
            return base.ShowDialog( );
        }
        #endregion
    }
}
