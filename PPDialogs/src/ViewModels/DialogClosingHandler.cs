/*
 * Defines the callback a dialog model raises when its dialog should close, carrying a yes/no
 * result fixed at construction.
 */
using System;

namespace PPDialogs.ViewModels {
    public delegate void DialogClosingHandler(DialogClosingEventArgs dialogClosingEventArgs);

    public class DialogClosingEventArgs : EventArgs {
        private readonly bool _dialogResult;

        public bool DialogResult {
            get { return _dialogResult; }
        }

        public DialogClosingEventArgs(bool dialogResult) {
            _dialogResult = dialogResult;
        }
    }
}
