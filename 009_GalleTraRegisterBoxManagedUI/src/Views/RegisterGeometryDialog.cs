/*
 * Provides the geometry-entry panel, which turns button clicks into parameterless events for
 * whatever subscribes, such as a presenter. In return, the caller reports the construction state
 * through the Geometry* methods, and each of these sets which of undo, OK and create-here are
 * enabled. UpdateLocationAvailability shows or hides the create-here button and switches the
 * instruction text. It also remembers the last availability so that undo can restore it.
 * SetStartData resets the panel to its no-points state and is expected before editing begins.
 */
using System;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraCommon.Views;
using GalleTraRegisterBoxManagedUI.Models;

namespace GalleTraRegisterBoxManagedUI.Views
{
    public partial class RegisterGeometryDialog : UserControl, IRegisterGeometryDialogView, IView
    {
        public event CancelClickedHandler Cancel;
        public event OkClickedHandler Ok;
        public event DeleteLastPointClickedHandler DeleteLastPoint;
        public event CreatePointWhereIAmClickedHandler CreatePointWhereIAm;

        private DrcResources resources;
        /// <summary>
        /// Holds the last value passed to UpdateLocationAvailability, which
        /// deleteLastPointButton_Click replays after an undo.
        /// </summary>
        private bool lastLocationStatus;

        public RegisterGeometryDialog(DrcResources drcResources)
        {
            InitializeComponent();
            resources = drcResources;
            SetLabels();
        }

        public UserControl Control
        {
            get { return this; }
        }

        private void SetLabels()
        {
            okButton.Text = resources.GetString(ResourceId.Ok);
            cancelButton.Text = resources.GetString(ResourceId.Cancel);
            deleteLastPointButton.Text = resources.GetString(ResourceId.DeleteLastPoint);
            createPointWhereIAmButton.Text = resources.GetString(ResourceId.CreatePointWhereIAm);
        }

        public void SetStartData(StartRegisterGeometryViewModel viewModel)
        {
            // At the start there is nothing to undo or confirm, and create-here is enabled only if
            // a location is available; otherwise it is hidden.
            deleteLastPointButton.Enabled = false;
            okButton.Enabled = false;
            UpdateLocationAvailability(viewModel.LocationAvailable);
        }
       
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // An event with no subscribers is null, so the click is silently ignored.
            if (Cancel != null)
            {
                Cancel();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (Ok != null)
            {
                Ok();
            }
        }

        private void createPointWhereIAmButton_Click(object sender, EventArgs e)
        {
            if (CreatePointWhereIAm != null)
            {
                CreatePointWhereIAm();
            }
        }

        private void deleteLastPointButton_Click(object sender, EventArgs e)
        {
            // The buttons are disabled before DeleteLastPoint is raised, so any Geometry* call
            // made by a subscriber during the event wins over this reset.
            deleteLastPointButton.Enabled = false;
            okButton.Enabled = false;

            // Re-enables create-here if a location was available, since GeometryAddedByUser may
            // have disabled it.
            UpdateLocationAvailability(lastLocationStatus);

            if (DeleteLastPoint != null)
            {
                DeleteLastPoint();
            }
        }

        public void GeometryAddedByUser()
        {
            // A complete geometry can be undone or confirmed, but no further point may be added.
            deleteLastPointButton.Enabled = true;
            okButton.Enabled = true;
            createPointWhereIAmButton.Enabled = false;
        }

        public void GeometryPartiallyAddedByUser()
        {
            // A partial geometry can be undone but not yet confirmed, and more points may be
            // added.
            deleteLastPointButton.Enabled = true;
            okButton.Enabled = false;
            createPointWhereIAmButton.Enabled = true;
        }

        public void GeometryConstructableAddedByUser()
        {
            // A constructable geometry allows undo, confirm and adding more points.
            deleteLastPointButton.Enabled = true;
            okButton.Enabled = true;
            createPointWhereIAmButton.Enabled = true;
        }

        public void GeometryConstructionStartedByUser()
        {
            // Once construction has started with nothing to undo, only adding points stays
            // possible.
            deleteLastPointButton.Enabled = false;
            okButton.Enabled = false;
            createPointWhereIAmButton.Enabled = true;
        }

        public void UpdateLocationAvailability(bool locationAvailable)
        {
            lastLocationStatus = locationAvailable;
            if (locationAvailable)
            {
                createPointWhereIAmButton.Show();
                // Enabled is set explicitly because a Geometry* call may have disabled the button
                // while it was visible.
                createPointWhereIAmButton.Enabled = true;
                whatToDoLabel.Text = resources.GetString(ResourceId.WhatToDoWithLocation);
            }
            else
            {
                // Hiding does not change Enabled, and the Geometry* methods never call Show, so
                // the button stays hidden until location becomes available again.
                createPointWhereIAmButton.Hide();
                whatToDoLabel.Text = resources.GetString(ResourceId.WhatToDoWithoutLocation);
            }
        }
    }
}
