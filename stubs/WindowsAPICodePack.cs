// STAND-IN for Microsoft.WindowsAPICodePack (not served by the package registry): only the result
// of a common file dialog, which the maker's file dialogs return.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }
}
