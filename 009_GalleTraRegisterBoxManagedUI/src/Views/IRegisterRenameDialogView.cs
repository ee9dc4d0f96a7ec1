using GalleTraCommon.Views;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Interface that a RegisterRename ViewModel must support to cooperate with the live view.
    /// </summary>
    public interface IRegisterRenameDialogView : IView
    {
        event CancelClickedHandler Cancel;
        event OkWithDataClickedHandler Ok;
    }

    /// <summary>
    /// Carries the name the user typed; any checks on it are left to the handler.
    /// </summary>
    public delegate void OkWithDataClickedHandler(string name);
}
