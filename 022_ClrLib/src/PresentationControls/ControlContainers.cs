using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ComponentModel;

namespace PresentationControls
{
    #region CheckBoxComboBoxListControlContainer Class
    //-------------------------------------------
    // CheckBoxComboBoxListControlContainer Class

    /// <summary>
    /// Control that holds the list control..
    /// (This is really a hack to overcome a <see cref="Popup"/> restriction of only being Visible within clicking distance from anywhere, even when outsize of the Popup object.)
    /// </summary>
    [ToolboxItem(false)]
    public class CheckBoxComboBoxListControlContainer : UserControl
    {

        #region Constructors
        /// <summary>
        /// Must be a direct child of a Popup, because WndProc hands each message to Parent as Popup
        /// before base handling.
        /// </summary>
        public CheckBoxComboBoxListControlContainer()
            : base()
        {
            //Set CheckBoxListControlContainer visual properties
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ResizeRedraw = true;
            this.MinimumSize = new Size(1, 1);
            this.MaximumSize = new Size(500, 500);
        }
        #endregion

        #region WndProc
        /// <summary>
        /// By overriding the WndProc method, it's possible to intercept certain Windows message..
        /// </summary>
        /// <param name="m">The message to intercept..</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            //If the message is a WM_NCHITTEST message, then its being sent for mouse-cursor-position evaluation..
            if ((this.Parent as Popup).ProcessResizing(ref m))
                return;

            //If the message is not captured, then just leave it..
            base.WndProc(ref m);
        }
        #endregion

    }

    #endregion

    #region CheckBoxComboBoxListControl Class
    //-------------------------------

    /// <summary>
    /// Control that hold the <see cref="CheckBoxComboBoxItemList"/> object..
    /// Always work with this container for a list limited to showing <see cref="CheckBoxComboBoxListControl.MaximumSize"/> CheckBoxes.
    /// </summary>
    [ToolboxItem(false)]
    public class CheckBoxComboBoxListControl : System.Windows.Forms.ScrollableControl
    {
        
        #region Private Member Fields
        CheckBoxComboBox _CheckBoxComboBox = null;
        CheckBoxComboBoxItemList _Items;
        #endregion

        #region Constructors
        /// <summary>
        /// Must sit inside the container, two levels below a Popup, because WndProc reaches the
        /// Popup through Parent.Parent.
        /// </summary>
        public CheckBoxComboBoxListControl(CheckBoxComboBox owner)
            : base()
        {
            // Double buffering limits flicker when many docked check boxes repaint.
            this.DoubleBuffered = true;
            _CheckBoxComboBox = owner;
            _Items = new CheckBoxComboBoxItemList(_CheckBoxComboBox);

            //Set CheckBoxListControl visual properties
            this.BackColor = System.Drawing.SystemColors.Window;
            this.AutoScroll = true;
            this.ResizeRedraw = true;
            this.MinimumSize = new Size(1, 1);
            this.MaximumSize = new Size(500, 500);

        }
        #endregion

        #region Public Methods and Properties
        public CheckBoxComboBoxItemList Items
        {
            get { return _Items; }
        }
        #endregion

        #region WndProc
        /// <summary>
        /// By overriding the WndProc method, it's possible to intercept certain Windows message..
        /// </summary>
        /// <param name="m">The message to intercept..</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            //If the message is a WM_NCHITTEST message, then its being sent for mouse-cursor-position evaluation..
            if ((this.Parent.Parent as Popup).ProcessResizing(ref m))
                return;

            //If the message is not captured, then just leave it..
            base.WndProc(ref m);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// This fires when the list is shown to the user..
        /// </summary>
        /// <param name="e">Object containing data about the event..</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            //Update the CheckBoxItems from the CheckBoxComboBox's Item List..
            SynchroniseControlsWithComboBoxItems();
            // Runs on hiding as well as showing, and before VisibleChanged handlers see the event.
            base.OnVisibleChanged(e);
        }
        #endregion

        #region Properties and Methods
        /// <summary>
        /// Brings the <see cref="CheckBoxComboBoxItem"/>s's Text property in line with the on in the <see cref="System.Windows.Forms.ComboBox"/>s Items collection..
        /// </summary>
        public void SynchroniseControlsWithComboBoxItems()
        {
            // Layout is suspended so the docked check boxes are laid out once, at ResumeLayout.
            this.SuspendLayout();

            //Special case.  If DropDwonStyle is DropDownList  the bound property must start as empty but when you check item 0 it 
            //will put the selected text at the top of the list.  So we have to Keep this to simulate the "Select List Item" at the 
            //top of of the list..
            if (_CheckBoxComboBox._MustAddHiddenItem)
            {
                // One-shot step: the owner's text becomes placeholder item 0 and is selected.
                // Clearing the flag keeps later syncs from inserting it again.
                _CheckBoxComboBox.Items.Insert(0, _CheckBoxComboBox.GetCBText());
                _CheckBoxComboBox.SelectedIndex = 0;
                _CheckBoxComboBox._MustAddHiddenItem = false;
            }

            //Step 1: Remove CheckBoxComboBoxItems that don't need to exist anymore..
            //Step 2: Update the text on existing weebees and add new ones if required..

            //Lets clean the control out first..
            this.Controls.Clear();

            //It the user is using a dropdownlist, and the datasource property is not assigned, then there will be no "Index 0" item..
            bool dropdownlistftw = _CheckBoxComboBox.DropDownStyle == ComboBoxStyle.DropDownList
                && _CheckBoxComboBox.DataSource == null && !this.DesignMode;

            //Lets go through our control list and remove control from CheckBoxItems that arent in the comboBoxs items collection..
            for (int i = _Items.Count - 1; i >= 0; i--)
            {
                // Walked backwards so removals do not shift entries not yet visited. Dropped check
                // boxes are disposed, not reused.
                CheckBoxComboBoxItem cbi = _Items[i];

                if (!_CheckBoxComboBox.Items.Contains(cbi.ComboBoxItem))
                {
                     _Items.Remove(cbi);
                    cbi.Dispose();
                }
            }

            //Add, Rearrange and Remove CheckBoxComboBoxItems in a single loop..
            CheckBoxComboBoxItemList rearrangedList = new CheckBoxComboBoxItemList(_CheckBoxComboBox);
            // Rebuilt in combo box order, reusing existing check boxes where possible.
            for (int i = 0; i <= _CheckBoxComboBox.Items.Count - 1; i++)
            {
                //Locate or create the CheckBoxItem..
                 object comboItem = _CheckBoxComboBox.Items[i];
                 CheckBoxComboBoxItem cboItem = null;

                //Index 0 must always be unbound and empty for dropdownlist style..
                //Not sure if VS2005 handles theis, but earlier versions DO and it will throw an error..
                if (i == 0 & dropdownlistftw && _Items.Count > 0)
                {
                    // In DropDownList mode without a DataSource, slot 0 is the placeholder and is
                    // reused whatever object it wraps.
                    cboItem = _Items[0];
                }
                else
                {
                    //Normal either dropd down, or dropdownlist with datasource bound..
                    for (int j = dropdownlistftw ? 1 : 0; j <= _Items.Count - 1; j++)
                    {
                        // Reference comparison. In placeholder mode the scan skips slot 0, so the
                        // placeholder is never matched to a real item.
                        if (_Items[j].ComboBoxItem == comboItem)
                        {
                            cboItem = _Items[j];
                            break;
                        }
                    }
                }

                //Still not found, need to create one..
                if (cboItem == null)
                {
                    // Only newly created check boxes take the owner's CheckBoxProperties; existing
                    // ones keep theirs.
                    cboItem = new CheckBoxComboBoxItem(_CheckBoxComboBox, comboItem);

                    //Apply the properties copied from the owner to the listitem..
                    cboItem.ApplyProperties(_CheckBoxComboBox.CheckBoxProperties);
                }

                //Re-arrange the new list based on the combobox order..
                rearrangedList.Add(cboItem);

                //Dock each as we add (is this moronic?)
                cboItem.Dock = DockStyle.Top;
            }

            //Clear out the existing list and swap out with the rearranged list..            
            _Items.Clear();
            // From here _Items follows the combo box order, one check box per item.
            _Items.AddRange(rearrangedList);

            //Add the controls..
            if (rearrangedList.Count > 0)
            {
                //They have to be added in reverse order for the dock-order to be important..
                rearrangedList.Reverse();
                // Top-docked controls stack in reverse of their order in Controls, so reversing
                // puts item 0 at the top. Reverse comes after AddRange, so _Items keeps forward
                // order.
                this.Controls.AddRange(rearrangedList.ToArray());
            }

            //Special case.  If dropdownlist.  Hide item 0 and check hte item..
            if (_CheckBoxComboBox.DropDownStyle == ComboBoxStyle.DropDownList
                    && _CheckBoxComboBox.DataSource == null && !this.DesignMode)
            {
                // Same condition as dropdownlistftw: the placeholder stays in the list but is not
                // shown.
                _CheckBoxComboBox.CheckBoxItems[0].Visible = false;
            }

            this.ResumeLayout();
        }
        #endregion

    }

    #endregion



}
