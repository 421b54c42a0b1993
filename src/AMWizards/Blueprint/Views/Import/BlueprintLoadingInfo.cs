/*
 * Three states of blueprint loading: in progress, failed or succeeded.
 */
namespace BraviDor.UI.Controls.AMWizards.Blueprint.Views.Import
{
    internal enum BlueprintLoadingInfo
    {
        Loading,
        Error,
        Success
    }
}
