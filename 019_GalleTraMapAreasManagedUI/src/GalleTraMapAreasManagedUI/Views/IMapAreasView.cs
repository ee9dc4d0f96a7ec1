/*
 * Contract MapAreasView fulfils: accept starting data, close, and raise Navigate.
 */
using GalleTraMapAreasManagedUI.Models;

namespace GalleTraMapAreasManagedUI.Views
{
    public interface IMapAreasView
    {
        void StartViewModelChanged(StartViewModel viewModel);
        void StopView();
        event Navigate Navigate;
    }

}
