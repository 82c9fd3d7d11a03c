/*
 * Header and message text, shared by both dialog model contracts.
 */
namespace PPDialogs.ViewModels {
    public interface IPPMessageViewModel {
        string Header { get; set; }
        string Message { get; set; }
    }
}
