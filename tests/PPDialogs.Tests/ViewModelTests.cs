/*
 * Checks the two dialog view models: their commands raise DialogClosing with the expected result,
 * and setting each bound property raises PropertyChanged with exactly that property's name.
 */
using System.Collections.Generic;
using PPDialogs.ViewModels;
using Xunit;

namespace PPDialogs.Tests {
    public class ViewModelTests {
        [Fact]
        public void BinaryDialogAcceptAndRejectRaiseDialogClosingWithTheChoice( ) {
            var viewModel = new PPBinaryDialogViewModel( "Header", "Message" );
            var results = new List<bool>( );
            viewModel.DialogClosing += args => results.Add( args.DialogResult );

            // Both commands run on the same view model, so the one handler records both results,
            // accept first.
            viewModel.AcceptDialogCommand.Execute( null );
            viewModel.RejectDialogCommand.Execute( null );

            // Sequence equality checks order as well as values, so swapped results fail.
            Assert.Equal( new[] { true, false }, results );
        }

        [Fact]
        public void MessageDialogDismissRaisesDialogClosingWithTrue( ) {
            var viewModel = new PPMessageDialogViewModel( "Header", "Message" );
            var results = new List<bool>( );
            viewModel.DialogClosing += args => results.Add( args.DialogResult );

            viewModel.DismissDialogCommand.Execute( null );

            Assert.Equal( new[] { true }, results );
        }

        [Fact]
        public void SettingABoundPropertyNotifiesItsExactName( ) {
            var binary = new PPBinaryDialogViewModel( );
            var message = new PPMessageDialogViewModel( );
            var names = new List<string>( );
            // Both handlers append to one list, so the expected names follow the order of the
            // assignments below.
            binary.PropertyChanged += ( sender, args ) => names.Add( args.PropertyName );
            message.PropertyChanged += ( sender, args ) => names.Add( args.PropertyName );

            binary.Header = "New header";
            binary.Message = "New message";
            binary.Button1Content = "OK";
            binary.Button2Content = "Cancel";
            message.ButtonContent = "Close";

            // A missing, extra or misspelled notification changes this sequence and fails the
            // test.
            Assert.Equal( new[] { "Header", "Message", "Button1Content", "Button2Content", "ButtonContent" }, names );
        }
    }
}
