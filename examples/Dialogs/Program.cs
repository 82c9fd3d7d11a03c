using System;
using System.Windows;
using System.Windows.Controls;
using PPDialogs;
using PPDialogs.Views;

namespace Dialogs {
    /// <summary>
    /// One window with one button: a yes/no question, the answer told in a message dialog, and a
    /// status message with its progress ring beside the button until that dialog is dismissed.
    /// </summary>
    public static class Program {
        [STAThread]
        public static void Main( ) {
            var button = new Button { Content = "Ask", Margin = new Thickness( 40 ) };
            button.Click += ( sender, e ) => Ask( button );

            var window = new Window { Title = "Dialogs", Content = button, SizeToContent = SizeToContent.WidthAndHeight };
            new Application( ).Run( window );
        }

        private static void Ask( Button button ) {
            var question = new PPBinaryDialog( "Question", "Is this a good day?" );
            bool? answer = question.ShowDialog( );

            var status = new PPMessage( "Status", "Waiting for the answer to be read." );
            status.EnableStateControl( );
            PPDialogManager.Display( button, status, PPDialogOrientation.OUTER_RIGHT );

            var told = new PPMessageDialog( "Answer", answer == true ? "You said yes." : "You said no." );
            told.Dismissed += ( ) => status.Close( );
            told.ShowDialog( );
        }
    }
}
