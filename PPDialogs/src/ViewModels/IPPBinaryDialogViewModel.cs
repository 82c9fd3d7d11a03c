/*
 * Contract for a two-button dialog model: text, closing event, both labels.
 */
namespace PPDialogs.ViewModels {
    public interface IPPBinaryDialogViewModel : IPPMessageViewModel, IPPDialogViewModel {
        string Button1Content { get; set; }
        string Button2Content { get; set; }
    }
}
