/*
 * Contract between the info box view and the code driving it. The view reports user actions
 * through parameterless events and exposes a project id, while the driver pushes one of four view
 * model kinds into it and calls StopView to end it.
 */
using GalleTraInfoBoxManagedUI.ViewModels;

namespace GalleTraInfoBoxManagedUI.Views
{
    public interface IInfoBoxView
    {
        string ProjectId { get; }

        event ViewClosedHandler ViewClosed;
        event LookAtCrossSectionsHandler LookAtCrossSections;
        event LookAtLongSectionsHandler LookAtLongSections;
        event RunQuickSectionHandler RunQuickSection;
        event DeleteObjectHandler DeleteObject;
        /// <summary>
        /// The two continuous-update events reuse the locate-tab delegate types; neither carries
        /// any arguments.
        /// </summary>
        event LocateTabOpenedHandler StartContinuousUpdate;
        event LocateTabClosedHandler StopContinuousUpdate;

        void StartViewModelChanged(StartViewModel viewModel);
        void InfoViewModelChanged(InfoViewModel viewModel);
        void TerObjectViewModelChanged(TerObjectViewModel viewModel);
        void ErrorViewModelChanged(ErrorViewModel viewModel);
        void StopView();
    }
}
