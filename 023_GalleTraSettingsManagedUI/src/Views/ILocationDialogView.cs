/*
 * Contract for the location dialog: the view raises requests such as TestGPS or AutodetectComPort,
 * passing its current inputs. Results or cancellations come back through ShowGpsStatus,
 * ShowAutodetectStatus and the two canceled methods. LocationSettingsModel holds the edited
 * values.
 */
using System.Collections.Generic;
using GalleTraCommon.Views;
using GalleTraSettingsManagedUI.Models;

namespace GalleTraSettingsManagedUI.Views
{
    public delegate void TestGPSClickedHandler(string comPort, string baudRate, double poleHeight);
    /// <summary>
    /// One delegate type serves both CancelTestGPS and CancelAutodetectComPort.
    /// </summary>
    public delegate void CancelGPSOperationClickedHandler();
    public delegate void AutodetectComPortClickedHandler(string[] availablePorts);
    public interface ILocationDialogView : IView
    {
        event OkClickedHandler Ok;
        event CancelClickedHandler Cancel;
        event TestGPSClickedHandler TestGPS;
        event CancelGPSOperationClickedHandler CancelTestGPS;
        event AutodetectComPortClickedHandler AutodetectComPort;
        event CancelGPSOperationClickedHandler CancelAutodetectComPort;

        LocationSettingsViewModel LocationSettingsModel { get; }
        void ShowLocationSettings(StartViewModel viewModel);
        void ShowGpsStatus(string name, bool status);
        void ShowAutodetectStatus(Dictionary<string, bool> autodetectResults);
        void ShowTestGPSCanceled();
        void ShowAutodetectComPortCanceled();
    }
}
