/*
 * Contract for a model that signals its dialog should close.
 */
namespace PPDialogs.ViewModels {
    public interface IPPDialogViewModel {
        event DialogClosingHandler DialogClosing;
    }
}
