/*
 * Contract for a one-button dialog model; its button content may be any object.
 */
namespace PPDialogs.ViewModels {
    public interface IPPMessageDialogViewModel : IPPMessageViewModel, IPPDialogViewModel {
        object ButtonContent { get; set; }
    }
}
