/*
 * A WinForms user control for editing location settings. It lets the user pick a sensor or a
 * serial GPS source, with a COM port and baud rate, and set pole height, a rubberband maximum
 * distance and a geoid mode. ShowLocationSettings fills the controls from a view model, and
 * LocationSettingsModel reads them back after the Ok event. The Test GPS and Autodetect buttons
 * turn into Cancel buttons while their operation runs. The control stays locked until the listener
 * reports back through ShowGpsStatus, ShowTestGPSCanceled, ShowAutodetectStatus or
 * ShowAutodetectComPortCanceled. The two buttons' captions, compared against localized resource
 * strings, are the only record of which operation is running.
 */
using System;
using System.Windows.Forms;
using GalleTraCommon;
using System.Globalization;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using GalleTraSettingsManagedUI.Models;

namespace GalleTraSettingsManagedUI
{
namespace Views
{
public partial class LocationDialog : UserControl, ILocationDialogView, GalleTraCommon.Views.IView
{
    public LocationDialog(DrcResources drcResources)
    {
        InitializeComponent();
        resources = drcResources;
        // These two localized strings are both the items of the source combo box and the values
        // compared to tell the sources apart. They must be read before SetLabels adds them, and
        // they must differ.
        COM_PORT = resources.GetString(DRC_STR.LOCATION_DLG_SOURCE_COM_PORT);
        LOCATION_SENSOR = resources.GetString(DRC_STR.LOCATION_DLG_SENSOR);
        SetLabels();
    }

    public UserControl Control { get { return this; } }

    private void SetLabels()
    {
        locationSourceComboBox.Items.AddRange(new string[]{LOCATION_SENSOR, COM_PORT});
        // Baud rates are stored as strings. ShowAutodetectStatus selects "4800" by value, so that
        // entry must stay in this list.
        baudrateComboBox.Items.AddRange(new string[] {"4800", "9600", "19200", "38400", "57600", "115200", "230400"});
        testGPSButton.Text = resources.GetString(DRC_STR.LOCATION_DLG_TEST_GPS);
        locationSourceLabel.Text = resources.GetString(DRC_STR.LOCATION_DLG_LOCATION_SOURCE);
        comPortLabel.Text = resources.GetString(DRC_STR.LOCATION_DLG_COM_PORT);
        baudRateLabel.Text = resources.GetString(DRC_STR.LOCATION_DLG_BAUD_RATE);
        gpsStatusGroupBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_GPS_STATUS);
        okButton.Text = resources.GetString(DRC_STR.APP_OK);
        cancelButton.Text = resources.GetString(DRC_STR.APP_CANCEL);
        autodetectComPortButton.Text = resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_COM_PORT);
        poleheightCheckBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_ADJUST_POLE_HEIGHT);
        rubberbandMaxDistLabel.Text = resources.GetString(DRC_STR.LOCATION_DLG_RUBBERBAND_MAX_DIST);
        rubberbandAlwaysOnCheckBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_RUBBERBAND_ALWAYS_ON);
        geoidLabel.Text = resources.GetString(DRC_STR.LOCATION_DLG_GEOID);
        // Geoid modes come from one semicolon-separated resource string. Their order must match
        // the GeoidAdjustmentMode values, because the selected index is cast straight to that enum
        // and back.
        geoidComboBox.Items.AddRange(resources.GetString(DRC_STR.LOCATION_DLG_GEOID_MODES).Split(';'));
    }

    public event OkClickedHandler Ok;
    public event CancelClickedHandler Cancel;
    public event TestGPSClickedHandler TestGPS;
    public event AutodetectComPortClickedHandler AutodetectComPort;
    public event CancelGPSOperationClickedHandler CancelTestGPS;
    public event CancelGPSOperationClickedHandler CancelAutodetectComPort;

    private void okButton_Click(object sender, EventArgs e)
    {
        if (null != Ok)
            Ok();
    }

    /// <summary>
    /// Validates the controls and builds a new model on each read. If the COM source lacks a port
    /// or baud rate, it shows an error and returns null, so callers must handle null.
    /// </summary>
    public LocationSettingsViewModel LocationSettingsModel
    {
        get
        {
            // Any selected text other than the COM port caption counts as the sensor source. A
            // null SelectedItem would throw here.
            LocationDeviceTypes deviceType = (locationSourceComboBox.SelectedItem.ToString() == COM_PORT ? LocationDeviceTypes.ComGPSBased : LocationDeviceTypes.SensorBased);

            if (deviceType == LocationDeviceTypes.ComGPSBased && (null == comPortComboBox.SelectedItem || null == baudrateComboBox.SelectedItem ))
            {
                MessageBox.Show(Form.ActiveForm, resources.GetString(DRC_STR.LOCATION_DLG_COMP_PORT_REQUIRED), "Terrain", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            double ph = 0.0;

            // Parsing tries the current culture first and then the invariant culture. If both
            // fail, the failed TryParse leaves ph at 0.
            if ( !double.TryParse(poleheightTextBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out ph) )
            {
                try
                {
                    double.TryParse(poleheightTextBox.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out ph);
                }
                catch
                {
                    ph = 0.0;
                }
            }

            // The 100 here is overwritten by TryParse, so text that neither culture can parse ends
            // as 0.
            int rubberbandDist = 100;
            if ( !int.TryParse(rubberbandMaxDistTextBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out rubberbandDist) )
            {
                try
                {
                    int.TryParse(rubberbandMaxDistTextBox.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out rubberbandDist);
                }
                catch
                {
                    rubberbandDist = 100;
                }
            }
            // Clamps the parsed value into range: for example, "-5" becomes 100, "25000" becomes
            // 10000, and "250" stays 250.
            if (rubberbandDist < 0)
                rubberbandDist = 100;
            else if (rubberbandDist > 10000)
                rubberbandDist = 10000;

            // With nothing selected, SelectedIndex is -1, and that value is cast to the enum
            // unchanged.
            GeoidAdjustmentMode geoidAdjustmentMode = (GeoidAdjustmentMode)geoidComboBox.SelectedIndex;

            // ComPort and BaudRate are null for the sensor source.
            return new LocationSettingsViewModel
            {
                LocationDeviceType = deviceType,
                ComPort = (deviceType == LocationDeviceTypes.ComGPSBased ? comPortComboBox.SelectedItem.ToString() : null),
                BaudRate = (deviceType == LocationDeviceTypes.ComGPSBased ? baudrateComboBox.SelectedItem.ToString() : null),
                AdjustPoleHeight = poleheightCheckBox.Checked,
                PoleHeight = ph,
                RubberbandMaxDist = rubberbandDist,
                RubberbandAlwaysOn = rubberbandAlwaysOnCheckBox.Checked,
                GeoidAdjustmentMode = geoidAdjustmentMode
            };
        }
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        if (null != Cancel)
            Cancel();
    }

    /// <summary>
    /// The button caption acts as the state flag. The autodetect caption starts detection, and any
    /// other caption (Cancel, set by DisableUiForAutodetectComPort) requests cancellation.
    /// </summary>
    private void autodetectComPortButton_click(object sender, EventArgs e)
    {
        if (autodetectComPortButton.Text == resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_COM_PORT))
            RunAutodetectComPort();
        else
            RunCancelAutodetectComPort();
    }

    /// <summary>
    /// With no subscriber, the click does nothing and the UI stays enabled. Every entry currently
    /// in the port combo box is passed as a candidate.
    /// </summary>
    private void RunAutodetectComPort()
    {
        if (null != AutodetectComPort)
        {
            gpsStatusTextBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_START);
            DisableUiForAutodetectComPort();
            AutodetectComPort( comPortComboBox.Items.Cast<object>().Select((object item) => {return item.ToString(); }).ToArray() );
        }
    }

    /// <summary>
    /// Disabling the button prevents a second cancel request. EnableUiAfterAutodetectComPort
    /// re-enables it once the listener reports back.
    /// </summary>
    private void RunCancelAutodetectComPort()
    {
        if (null != CancelAutodetectComPort)
        {
            gpsStatusTextBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_CANCEL);
            autodetectComPortButton.Enabled = false;
            CancelAutodetectComPort();
        }
    }

    private void testGPSButton_Click(object sender, EventArgs e)
    {
        if (testGPSButton.Text == resources.GetString(DRC_STR.LOCATION_DLG_TEST_GPS))
            RunTestGPS();
        else
            RunCancelTestGPS();
    }

    /// <summary>
    /// Unlike autodetect, a test needs a selected port and baud rate, so it is refused with a
    /// message before any UI is locked.
    /// </summary>
    private void RunTestGPS()
    {
        if (null != TestGPS)
        {
            if (null == comPortComboBox.SelectedItem || null == baudrateComboBox.SelectedItem)
            {
                MessageBox.Show(Form.ActiveForm, resources.GetString(DRC_STR.LOCATION_DLG_COMP_PORT_REQUIRED), "Terrain", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            gpsStatusTextBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_COM_PORT_DIAGNOSTICS_START);
            DisableUiForGpsTest();
            TestGPS(comPortComboBox.SelectedItem.ToString(), baudrateComboBox.SelectedItem.ToString(), 2.0);
        }
    }

    private void RunCancelTestGPS()
    {
        if (null != CancelTestGPS)
        {
            gpsStatusTextBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_CANCEL);
            testGPSButton.Enabled = false;
            CancelTestGPS();
        }
    }

    /// <summary>
    /// The test button stays enabled because it now serves as Cancel. Autodetect is disabled so
    /// both operations cannot run at once.
    /// </summary>
    private void DisableUiForGpsTest()
    {
        CommonControlsEnabled(false);
        testGPSButton.Text = resources.GetString(DRC_STR.APP_CANCEL);
        autodetectComPortButton.Enabled = false;
    }

    private void EnableUiAfterGpsTest()
    {
        CommonControlsEnabled(true);
        autodetectComPortButton.Enabled = true;
        testGPSButton.Text = resources.GetString(DRC_STR.LOCATION_DLG_TEST_GPS);
        testGPSButton.Enabled = true;
    }

    private void DisableUiForAutodetectComPort()
    {
        CommonControlsEnabled(false);
        autodetectComPortButton.Text = resources.GetString(DRC_STR.APP_CANCEL);
        testGPSButton.Enabled = false;
    }

    private void EnableUiAfterAutodetectComPort()
    {
        CommonControlsEnabled(true);
        testGPSButton.Enabled = true;
        autodetectComPortButton.Text = resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_COM_PORT);
        autodetectComPortButton.Enabled = true;
    }

    /// <summary>
    /// Shared by both operations. The pole height, rubberband and geoid controls are left editable.
    /// </summary>
    private void CommonControlsEnabled(bool enabled)
    {
        locationSourceComboBox.Enabled = enabled;
        comPortComboBox.Enabled = enabled;
        baudrateComboBox.Enabled = enabled;
        okButton.Enabled = enabled;
        cancelButton.Enabled = enabled;
    }

    /// <summary>
    /// Copies the results into a SortedDictionary so ports are listed and picked by name order. For
    /// example, {COM5:true, COM1:false, COM3:true} shows "COM3, COM5", selects COM3 and sets the
    /// baud rate to 4800. Null or all-false results show the failure message instead.
    /// </summary>
    public void ShowAutodetectStatus(Dictionary<string, bool> autodetectResults)
    {
        SortedDictionary<string, bool> sortedResults = (null != autodetectResults ? new SortedDictionary<string, bool>(autodetectResults) : null);

        StringBuilder sb = new StringBuilder();
        if (null == sortedResults || sortedResults.Values.Count(v => v) == 0)
            sb.Append(resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_FAILED));
        else
        {
            sb.Append(resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_RESULT)).Append(": ").Append(Environment.NewLine);
            foreach (KeyValuePair<string, bool> kvp in sortedResults)
                if (kvp.Value)
                    sb.Append(kvp.Key).Append(", ");
            // Strips the trailing ", ". This is reached only when at least one port was true, so
            // the text ends with that separator.
            sb.Remove(sb.Length - 2, 2);
            comPortComboBox.SelectedItem = sortedResults.First((kvp) => { return kvp.Value; }).Key;
            baudrateComboBox.SelectedItem = "4800";
        }
        gpsStatusTextBox.Text = sb.ToString();
        EnableUiAfterAutodetectComPort();
    }

    public void ShowAutodetectComPortCanceled()
    {
        gpsStatusTextBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_CANCELED);
        EnableUiAfterAutodetectComPort();
    }

    /// <summary>
    /// Produces two lines, source and status, with status "OK" or "N/A", and then unlocks the UI.
    /// </summary>
    public void ShowGpsStatus(string name, bool status)
    {
        string stat = resources.GetString(DRC_STR.LOCATION_DLG_COM_PORT_DIAGNOSTICS_SOURCE) + ": " + name + Environment.NewLine + resources.GetString(DRC_STR.LOCATION_DLG_COM_PORT_DIAGNOSTICS_STATUS) + ": ";
        stat += (status ? "OK" : "N/A");
        gpsStatusTextBox.Text = stat;
        EnableUiAfterGpsTest();
    }

    public void ShowTestGPSCanceled()
    {
        gpsStatusTextBox.Text = resources.GetString(DRC_STR.LOCATION_DLG_AUTODETECT_CANCELED);
        EnableUiAfterGpsTest();
    }

    private void HideGpsControls()
    {
        gpsStatusGroupBox.Hide();
        comPortComboBox.Hide();
        comPortLabel.Hide();
        baudrateComboBox.Hide();
        baudRateLabel.Hide();
        autodetectComPortButton.Hide();
        geoidLabel.Hide();
        geoidComboBox.Hide();
    }

    private void ShowGpsControls()
    {
        gpsStatusGroupBox.Show();
        comPortComboBox.Show();
        comPortLabel.Show();
        baudrateComboBox.Show();
        baudRateLabel.Show();
        autodetectComPortButton.Show();
        geoidLabel.Show();
        geoidComboBox.Show();
    }

    /// <summary>
    /// Rebuilds the port list from SerialPort.GetPortNames with NUL characters removed. A
    /// configured port that is not present is added anyway, so it can still be selected. List.Sort
    /// compares strings, not numbers, so "COM10" sorts before "COM2".
    /// </summary>
    private void FillComPorts(string comPortFromConfiguration)
    {
        List<string> ports = SerialPort.GetPortNames().Select( (string c) => { return c.Replace("\0", ""); } ).ToList();
        if (!string.IsNullOrEmpty(comPortFromConfiguration) && !ports.Contains(comPortFromConfiguration))
            ports.Add(comPortFromConfiguration);
        ports.Sort();

        comPortComboBox.Items.Clear();
        comPortComboBox.Items.AddRange(ports.ToArray());
    }

    /// <summary>
    /// In the COM branch, setting the source item can raise SelectedIndexChanged, which fills ports
    /// without the configured one. FillComPorts then runs again with it, and must do so before
    /// comPortComboBox.SelectedItem is set, or that port would not be in the list.
    /// </summary>
    public void ShowLocationSettings(StartViewModel viewModel)
    {
        gpsStatusTextBox.Text = "";
        poleheightCheckBox.Checked = viewModel.AdjustPoleHeight;
        // "F3" formats with the current culture, matching the first parse attempt in
        // LocationSettingsModel.
        poleheightTextBox.Text = viewModel.PoleHeight.ToString("F3");
        rubberbandMaxDistTextBox.Text = viewModel.RubberbandMaxDist.ToString();
        rubberbandAlwaysOnCheckBox.Checked = viewModel.RubberbandAlwaysOn;
        geoidComboBox.SelectedIndex = (int)viewModel.GeoidAdjustmentMode;
        if (viewModel.LocationDeviceType != LocationDeviceTypes.ComGPSBased)
        {
            locationSourceComboBox.SelectedItem = LOCATION_SENSOR;
            HideGpsControls();
        }
        else
        {
            ShowGpsControls();
            locationSourceComboBox.SelectedItem = COM_PORT;
            FillComPorts(viewModel.ComPort);
            comPortComboBox.SelectedItem = viewModel.ComPort;
            baudrateComboBox.SelectedItem = viewModel.BaudRate;
        }
    }

    /// <summary>
    /// Switching to the COM source refills the list from the system ports only, so any earlier port
    /// selection is lost.
    /// </summary>
    private void locationSourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (locationSourceComboBox.SelectedItem.ToString() == COM_PORT)
        {
            ShowGpsControls();
            FillComPorts(null);
        }
        else
            HideGpsControls();
    }
}
}
}
