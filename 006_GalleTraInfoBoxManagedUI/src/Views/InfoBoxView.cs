/*
 * Shows the details of one terrain object in a tabbed form and turns user actions into events for
 * whoever subscribes. The constructor places list, text and contract-post views into the panels
 * the designer created. The *ViewModelChanged methods are the inputs. TerObjectViewModelChanged
 * adds or removes tabs by object type and by which data the object carries, swaps the button strip
 * in lowerPanel, and fills the child views. The info, error and start variants hide the tabs and
 * put a resource string into infoLabel. ProjectId, stored by StartViewModelChanged, is later
 * passed to the contract post views, and the locate tab's selection state drives the start and
 * stop continuous-update events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using GalleTraCommon;
using TerProAdmModule.Models;
using TerProAdmModule.Utils;
using GalleTraCommon.Views;
using GalleTraCommon.TerObjects;

using GalleTraInfoBoxManagedUI.ViewModels;

namespace GalleTraInfoBoxManagedUI.Views
{
    /// <summary>
    /// Wraps a ContractPost so the post selector combo box can show it through ToString, while
    /// UpdatePostSelector can still reach the post and its Id.
    /// </summary>
    internal class ContractPostItem
    {
        public ContractPostItem(ContractPost contractPost)
        {
            ContractPost = contractPost;
        }

        /// <summary>
        /// Provides the combo box display text, for example PostNumber "A1" and Title "Base course"
        /// give "A1 Base course".
        /// </summary>
        public override string ToString()
        {
            return ContractPost.PostNumber + " " + ContractPost.Title;
        }

        /// <summary>
        /// Only the constructor assigns this, so an item keeps the post it was created with.
        /// </summary>
        public ContractPost ContractPost { get; private set; }
    }

    public partial class InfoBoxView : TerrainForm, IInfoBoxView
    {
        /// <summary>
        /// Turns uint resource ids into display strings for tab titles, captions, messages and the
        /// window title.
        /// </summary>
        private readonly DrcResources drcResources;
        /// <summary>
        /// Child views created in the constructor and placed into designer panels; they stay for
        /// the form's lifetime and are refilled on every object change.
        /// </summary>
        private TerObjectListView terObjectListView;
        private TerLocationListView terLocationListView;
        private TerObjectTextView terObjectAdmInfoView;
        private TerObjectTextView terObjectAdmDescriptionView;
        private TerObjectTextView terObjectAdmEmployerView;
        private TerContractPostView terContractPostView;
        /// <summary>
        /// Button strips and the attachments view are created in InitializeUserControls; at most
        /// one button strip sits in lowerPanel at a time, chosen by TerObjectViewModelChanged.
        /// </summary>
        private IAttachmentsView attachmentsControl;
        private LineObjectButtonsControl lineObjectButtonsControl;
        private RoadObjectButtonsControl roadObjectButtonsControl;
        private QuickSectionButtonsControl quickSectionObjectButtonsControl;
        private ApplayerObjectButtonsControl applayerObjectButtonsControl;

        /// <summary>
        /// InitializeComponent must run first because every later step uses designer panels.
        /// InitializeUserControls runs before drcResources is assigned, so it takes the resources
        /// argument directly. SetLabels reads drcResources, so it comes after the assignment.
        /// </summary>
        public InfoBoxView(DrcResources resources)
        {
            InitializeComponent();
            InitializeUserControls(resources);

            drcResources = resources;
            terObjectListView = new TerObjectListView(drcResources);
            upperPanel.Controls.Add(terObjectListView);
            terObjectListView.Dock = DockStyle.Fill;
            terObjectListView.Name = "terObjectListView";
            terObjectListView.Location = new Point(0, 0);

            terLocationListView = new TerLocationListView(drcResources);
            locatePanel.Controls.Add(terLocationListView);
            terLocationListView.Dock = DockStyle.Fill;
            terLocationListView.Name = "terLocationListView";
            terLocationListView.Location = new Point(0, 0);

            // Unlike the two list views, the three text views are neither docked nor positioned
            // here.
            terObjectAdmInfoView = new TerObjectTextView();
            infoPanel.Controls.Add(terObjectAdmInfoView);
            terObjectAdmInfoView.Name = "terObjectInfoView";

            terObjectAdmDescriptionView = new TerObjectTextView();
            descriptionPanel.Controls.Add(terObjectAdmDescriptionView);
            terObjectAdmDescriptionView.Name = "terObjectAdmDescriptionView";
            // Only the description view reacts to links; the info and employer views have no
            // handler.
            terObjectAdmDescriptionView.LinkClicked += TerObjectAdmDescriptionView_LinkClicked;

            terObjectAdmEmployerView = new TerObjectTextView();
            employerPanel.Controls.Add(terObjectAdmEmployerView);
            terObjectAdmEmployerView.Name = "terObjectAdmEmployerView";

            terContractPostView = new TerContractPostView();
            postDescriptionsPanel.Controls.Add(terContractPostView);
            terContractPostView.Dock = DockStyle.Fill;
            terContractPostView.Name = "terObjectContractPostsView";
            terContractPostView.Location = new Point(0, 0);

            SetLabels();

            // Stays empty until StartViewModelChanged supplies a project id.
            ProjectId = string.Empty;
        }

        /// <summary>
        /// Turns the clicked link text into a Uri and hands its absolute form to Process.Start.
        /// Text that ToWebLink rejects is silently ignored, and any exception while opening is
        /// shown in a message box instead of leaving the handler.
        /// </summary>
        private void TerObjectAdmDescriptionView_LinkClicked(object sender, LinkClickedEventArgs e)
        {
          try
          {
            Uri linkUri = ToWebLink(e.LinkText);
            if (linkUri != null)
            {
              Process.Start(linkUri.AbsoluteUri);
            }
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message);
          }
        }

        private static Uri ToWebLink(string linkText)
        {
          if (string.IsNullOrWhiteSpace(linkText))
          {
            return null;
          }

          if (!Uri.TryCreate(linkText, UriKind.Absolute, out Uri uri) &&
              !Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + linkText, UriKind.Absolute, out uri))
          {
            return null;
          }

          // Only http, https and mailto pass. A path such as "C:\temp\a.txt" parses as a file Uri
          // and still yields null, so it is never opened.
          if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto)
          {
            return uri;
          }

          return null;
        }

        /// <summary>
        /// Only creates the controls and wires their buttons; placing a strip into lowerPanel
        /// happens per object in TerObjectViewModelChanged. The quick section delete button and the
        /// applayer delete button share one handler, so both ask the same confirmation.
        /// </summary>
        private void InitializeUserControls(DrcResources resources)
        {
            attachmentsControl = new AttachmentsControl(resources)
            {
                Dock = DockStyle.Fill
            };
            // The attachments view is reached through its Control property, which is what the tab
            // page hosts.
            attachmentsTab.Controls.Add(attachmentsControl.Control);

            lineObjectButtonsControl = new LineObjectButtonsControl(resources);
            roadObjectButtonsControl = new RoadObjectButtonsControl(resources);
            quickSectionObjectButtonsControl = new QuickSectionButtonsControl(resources);
            applayerObjectButtonsControl = new ApplayerObjectButtonsControl(resources);

            roadObjectButtonsControl.CrossSectionButton.Click += crossSectionButton_Click;
            roadObjectButtonsControl.LongSectionButton.Click += longSectionButton_Click;
            quickSectionObjectButtonsControl.QuickSectionRunButton.Click += quickSectionButton_Click;
            quickSectionObjectButtonsControl.QuickSectionDeleteButton.Click += deleteObjectButton_Click;
            applayerObjectButtonsControl.DeleteObjectButton.Click += deleteObjectButton_Click;
            // Clicks on the tab control re-check whether the locate tab is now selected.
            tabs.Click += LocateTab_Click;
        }

        public event ViewClosedHandler ViewClosed;

        public event LookAtCrossSectionsHandler LookAtCrossSections;

        public event LookAtLongSectionsHandler LookAtLongSections;

        public event RunQuickSectionHandler RunQuickSection;

        public event DeleteObjectHandler DeleteObject;

        /// <summary>
        /// Raised only from SetContinuousUpdate. Neither event tracks prior state, so Stop can fire
        /// repeatedly, for example on every object update while another tab is selected.
        /// </summary>
        public event LocateTabOpenedHandler StartContinuousUpdate;

        public event LocateTabClosedHandler StopContinuousUpdate;

        private void LocateTab_Click(object sender, EventArgs e)
        {
            SetContinuousUpdate();
        }

        /// <summary>
        /// Finds the locate page by its designer Name "locateTab". When that page has been removed
        /// from the collection the lookup gives null and, with some other page selected, Stop is
        /// raised.
        /// </summary>
        private void SetContinuousUpdate()
        {
            if (tabs.SelectedTab == tabs.TabPages["locateTab"])
            {
              StartContinuousUpdate?.Invoke();
            }
            else
            {
              StopContinuousUpdate?.Invoke();
            }
        }

        /// <summary>
        /// Steps run in a fixed order: locate and admin tabs, a type-specific branch that fills the
        /// views and the button strip, distances, contract posts, showing the tabs, attachments,
        /// and finally the continuous-update check. A removed tab that is added back is appended at
        /// the end of the collection, so the order of tabs can differ between calls.
        /// </summary>
        public void TerObjectViewModelChanged(TerObjectViewModel viewModel)
        {
            // The locate tab exists only for ToTerData, ToTerPave and Road objects.
            if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.ToTerData ||
            viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.ToTerPave ||
            viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.Road)
            {
                if (!tabs.TabPages.Contains(locateTab))
                {
                    tabs.TabPages.Add(locateTab);
                }
            }
            else
            {
                tabs.TabPages.Remove(locateTab);
            }

            // The admin data tab is removed for every non-road object here and added back in the
            // road branch just below.
            if (viewModel.TerObjectToDisplay.ObjectType != TerObject.ObjectTypeEnum.Road)
            {
                tabs.TabPages.Remove(admDataTab);
            }

            if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.Road)
            {
                if (!tabs.TabPages.Contains(admDataTab))
                {
                    tabs.TabPages.Add(admDataTab);
                }

                infoPanel.Show();
                descriptionPanel.Show();
                employerPanel.Show();

                lowerPanel.Show();
                RemoveControlFromPanel(lowerPanel, quickSectionObjectButtonsControl);
                RemoveControlFromPanel(lowerPanel, applayerObjectButtonsControl);
                AddControlToPanel(lowerPanel, roadObjectButtonsControl);

                // Relies on an object whose ObjectType is Road being a Road instance; the
                // following lines dereference it without a check.
                Road terRoad = viewModel.TerObjectToDisplay as Road;

                terObjectListView.ShowRoadObject(terRoad);
                terLocationListView.ShowRoadObject(terRoad);

                terObjectAdmInfoView.Text = terRoad.AdmDataInformation;
                terObjectAdmDescriptionView.Text = terRoad.AdmDataDescription;
                terObjectAdmEmployerView.Text = terRoad.AdmDataEmployer;
                
                // Each section button is visible only when the road's Geometry holds a non-null
                // value under the matching label id.
                if (IsCrossSectionAvailable(viewModel.TerObjectToDisplay as Road))
                {
                    roadObjectButtonsControl.CrossSectionButton.Show();
                }
                else
                {
                    roadObjectButtonsControl.CrossSectionButton.Hide();
                }

                if (IsLongSectionAvailable(viewModel.TerObjectToDisplay as Road))
                {
                    roadObjectButtonsControl.LongSectionButton.Show();
                }
                else
                {
                    roadObjectButtonsControl.LongSectionButton.Hide();
                }              
            }
            else
            {
                // Each non-road type picks its own list view call and title. lowerPanel stays
                // visible only for quick sections and for deletable applayer objects.
                if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.ForestDitch)
                {
                    lowerPanel.Hide();
                    terObjectListView.ShowGenericObject(viewModel.TerObjectToDisplay, drcResources.GetString((uint)ResourceLabels.ForestDitchLabel));
                }
                else
                {
                    if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.AdministrativeArea)
                    {
                        lowerPanel.Hide();
                        terObjectListView.ShowGenericObject(viewModel.TerObjectToDisplay, drcResources.GetString((uint)ResourceLabels.AdministrativeAreaLabel));
                    }
                    else
                    {
                        // Quick sections replace any other strip with the run and delete buttons.
                        if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.QuickSection)
                        {
                            lowerPanel.Show();
                            RemoveControlFromPanel(lowerPanel, roadObjectButtonsControl);
                            RemoveControlFromPanel(lowerPanel, applayerObjectButtonsControl);
                            AddControlToPanel(lowerPanel, quickSectionObjectButtonsControl);

                            terObjectListView.ShowGenericObject(viewModel.TerObjectToDisplay, drcResources.GetString((uint)ResourceLabels.QuickSectionLabel));
                        }
                        else
                        {
                            if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.Tunnel)
                            {
                                lowerPanel.Hide();
                                terObjectListView.ShowGenericObject(viewModel.TerObjectToDisplay, drcResources.GetString((uint)ResourceLabels.TunnelLabel));
                            }
                            else
                            {
                                if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.DxfGeo)
                                {
                                    lowerPanel.Hide();
                                    terObjectListView.ShowDxfGeoObject(viewModel.TerObjectToDisplay as DxfGeoObject);
                                }
                                else
                                {
                                    if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.IFC)
                                    {
                                        lowerPanel.Hide();
                                        terObjectListView.ShowGenericObject(viewModel.TerObjectToDisplay, drcResources.GetString((uint)ResourceLabels.IFCLabel));
                                    }
                                    else
                                    {
                                        if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.IfcProduct)
                                        {
                                            lowerPanel.Hide();
                                            terObjectListView.ShowIfcProductObject(viewModel.TerObjectToDisplay as IfcProductObject);
                                        }
                                        else
                                        {
                                            // The applayer strip is placed even when it is then
                                            // hidden, so its visibility follows IsDeletable on
                                            // every call.
                                            if (IsApplayerObject(viewModel.TerObjectToDisplay.ObjectType))
                                            {
                                                RemoveControlFromPanel(lowerPanel, roadObjectButtonsControl);
                                                RemoveControlFromPanel(lowerPanel, quickSectionObjectButtonsControl);
                                                AddControlToPanel(lowerPanel, applayerObjectButtonsControl);

                                                if (viewModel.TerObjectToDisplay.IsDeletable)
                                                {
                                                    lowerPanel.Show();
                                                    applayerObjectButtonsControl.DeleteObjectButton.Show();
                                                }
                                                else
                                                {
                                                    lowerPanel.Hide();
                                                    applayerObjectButtonsControl.DeleteObjectButton.Hide();
                                                }

                                                terObjectListView.ShowTerObject(viewModel.TerObjectToDisplay);
                                            }
                                            else
                                            {
                                                // Any type not matched above gets a generic display
                                                // with no buttons.
                                                lowerPanel.Hide();
                                                terObjectListView.ShowGenericObject(viewModel.TerObjectToDisplay, drcResources.GetString((uint)ResourceLabels.QuickSectionLabel));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Distances are shown only for ToTerData and ToTerPave, not for roads, even though
            // roads also get the locate tab.
            if (viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.ToTerData ||
            viewModel.TerObjectToDisplay.ObjectType == TerObject.ObjectTypeEnum.ToTerPave)
            {
                terLocationListView.ShowDistances(viewModel.TerObjectToDisplay);
            }

            // The contract posts tab is shown only for a non-null, non-empty list. The selector is
            // enabled only with more than one post; a single post is still loaded and selected but
            // cannot be changed.
            if (viewModel.TerObjectToDisplay.ContractPosts != null && viewModel.TerObjectToDisplay.ContractPosts.Count > 0)
            {
                if (!tabs.TabPages.Contains(contractPostsTab))
                {
                    tabs.TabPages.Add(contractPostsTab);
                }
                postSelectorCB.Enabled = (viewModel.TerObjectToDisplay.ContractPosts.Count > 1);
                UpdatePostSelector(viewModel.TerObjectToDisplay.ContractPosts);
            }
            else
            {
                tabs.TabPages.Remove(contractPostsTab);
            }

            // Reverses the hiding done by the info, error and start handlers.
            ShowTerObjectControls();

            if (viewModel.TerObjectToDisplay.Attachments == null || viewModel.TerObjectToDisplay.Attachments.Count == 0)
            {
                tabs.TabPages.Remove(attachmentsTab);
            }
            else
            {
                if (!tabs.TabPages.Contains(attachmentsTab))
                {
                    tabs.TabPages.Add(attachmentsTab);
                }

                // The tab title adds the count to the resource text, for example three attachments
                // give the text followed by " (3)".
                attachmentsControl.ShowAttachments(viewModel.TerObjectToDisplay.Attachments);
                attachmentsTab.Text = drcResources.GetString((uint)ResourceLabels.AttachmentsLabel) + " (" + viewModel.TerObjectToDisplay.Attachments.Count + ")";
            }
            
            // Runs last because the tab changes above may have removed the locate page or changed
            // which page is selected.
            SetContinuousUpdate();
        }

        /// <summary>
        /// Six object types count as applayer objects; every other type returns false.
        /// </summary>
        private static bool IsApplayerObject(TerObject.ObjectTypeEnum objectType)
        {
            switch (objectType)
            {
                case TerObject.ObjectTypeEnum.ProjectLine:
                case TerObject.ObjectTypeEnum.PostLine:
                case TerObject.ObjectTypeEnum.Photolocation:
                case TerObject.ObjectTypeEnum.Note:
                case TerObject.ObjectTypeEnum.ControlNode:
                case TerObject.ObjectTypeEnum.ReferenceLine:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Scans the geometry properties for the cross-section label id with a non-null value. A
        /// null Geometry, or a label whose value is null, gives false.
        /// </summary>
        private bool IsCrossSectionAvailable(Road terRoad)
        {
            if (terRoad.Geometry == null)
            {
                return false;
            }

            foreach (TerObject.Property<uint, string> property in terRoad.Geometry)
            {
                if (property.Value != null && property.Label == (uint)ResourceLabels.GeometryObjectCroosSection)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsLongSectionAvailable(Road terRoad)
        {
            if (terRoad.Geometry == null)
            {
                return false;
            }
            foreach (TerObject.Property<uint, string> property in terRoad.Geometry)
            {
                if (property.Value != null && property.Label == (uint)ResourceLabels.GeometryObjectLongSection)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Hides the tabs and shows the resource text for the message instead of object details.
        /// </summary>
        public void InfoViewModelChanged(InfoViewModel viewModel)
        {
            HideTerObjectControls();
            infoLabel.Text = drcResources.GetString(viewModel.InfoMessage);
            infoLabel.Visible = true;
        }

        /// <summary>
        /// Closing raises FormClosed, which in turn raises ViewClosed.
        /// </summary>
        public void StopView()
        {
            Close();
        }

        public void ErrorViewModelChanged(ErrorViewModel viewModel)
        {
            HideTerObjectControls();
            infoLabel.Text = drcResources.GetString(viewModel.ErrorLabel);
            infoLabel.Visible = true;
        }

        public string ProjectId { get; set; }

        /// <summary>
        /// ProjectId is stored first because contract post views receive it later. infoLabel's text
        /// is set, but its visibility is left unchanged here. The window is then placed using the
        /// parent window's corners and the width percentage.
        /// </summary>
        public void StartViewModelChanged(StartViewModel viewModel)
        {   
            ProjectId = viewModel.ProjectId;

            HideTerObjectControls();
            infoLabel.Text = drcResources.GetString(viewModel.InfoText);

            Text = drcResources.GetString(viewModel.Title);
           
            AttachToParentWindow(viewModel.ParentWindowUpperLeft, viewModel.ParrentWindowBottomRight, viewModel.FormWidthPercentage);
        }

        /// <summary>
        /// Only the tab control is toggled; infoLabel keeps whatever visibility it had.
        /// </summary>
        private void HideTerObjectControls()
        {
            tabs.Visible = false;
        }

        private void ShowTerObjectControls()
        {
            tabs.Visible = true;
        }

        /// <summary>
        /// Fires on every way the form closes, including StopView.
        /// </summary>
        private void InfoBoxView_FormClosed(object sender, FormClosedEventArgs e)
        {
            ViewClosed?.Invoke();
        }

        /// <summary>
        /// Replaces the designer's placeholder texts such as "#Geometry". The attachments title set
        /// here is overwritten with a count whenever an object has attachments.
        /// </summary>
        private void SetLabels()
        {
            geometryTab.Text = drcResources.GetString((uint)ResourceLabels.GeometryLabel);
            admDataTab.Text = drcResources.GetString((uint)ResourceLabels.AdminDataLabel);
            attachmentsTab.Text = drcResources.GetString((uint)ResourceLabels.AttachmentsLabel);
            locateTab.Text = drcResources.GetString((uint)ResourceLabels.AttachmentsLocateControl);
            contractPostsTab.Text = drcResources.GetString((uint)ResourceLabels.ContractPostsLabel);

            admDataInfoLabel.Text = drcResources.GetString((uint)ResourceLabels.AdminDataInfoLabel);
            admDataDescriptionLabel.Text = drcResources.GetString((uint)ResourceLabels.AdminDataDescriptionLabel);
            admDataEmployerLabel.Text = drcResources.GetString((uint)ResourceLabels.AdminDataEmployerLabel);
        }

        /// <summary>
        /// Control.Contains also matches nested children; the check makes repeated calls harmless.
        /// </summary>
        private void RemoveControlFromPanel(Panel panel, Control control)
        {
            if (panel.Contains(control))
            {
                panel.Controls.Remove(control);
            }
        }

        /// <summary>
        /// Dock is set only when the control is first added, and the guard stops the same strip
        /// from being added twice across object updates.
        /// </summary>
        private void AddControlToPanel(Panel panel, Control control)
        {
            if (!panel.Contains(control))
            {
                control.Dock = DockStyle.Fill;
                panel.Controls.Add(control);
            }
        }

        /// <summary>
        /// These handlers only forward to events, and the null-conditional calls make them do
        /// nothing when no one subscribes.
        /// </summary>
        private void crossSectionButton_Click(object sender, EventArgs e)
        {
            LookAtCrossSections?.Invoke();
        }
 
        private void longSectionButton_Click(object sender, EventArgs e)
        {
            LookAtLongSections?.Invoke();
        }
 
        private void quickSectionButton_Click(object sender, EventArgs e)
        {
            RunQuickSection?.Invoke();
        }
       
        /// <summary>
        /// Asks for confirmation first; only a Yes answer raises DeleteObject.
        /// </summary>
        private void deleteObjectButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(drcResources.GetString((uint)ResourceLabels.InfoBoxDeleteMessage), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DeleteObject?.Invoke();
            }
        }

        /// <summary>
        /// Rebuilds the list only when the count differs or an Id differs at some position, so an
        /// unchanged list keeps the user's current selection. For example current Ids [5, 7]
        /// against new Ids [5, 8] break the loop at i = 1, and since 1 &lt; 2 the list is rebuilt.
        /// A rebuild selects index 0, which raises SelectedIndexChanged and loads the first post.
        /// The caller passes only non-empty lists, which that index needs.
        /// </summary>
        private void UpdatePostSelector(List<ContractPost> posts)
        {
            if (posts.Count == postSelectorCB.Items.Count)
            {
                int i = 0;
                for (; i < postSelectorCB.Items.Count; i++)
                {
                    if ((postSelectorCB.Items[i] as ContractPostItem).ContractPost.Id != posts[i].Id)
                    {
                        break;
                    }
                }

                if (i >= postSelectorCB.Items.Count)
                {
                    return;
                }
            }

            postSelectorCB.Items.Clear();
            posts.ForEach(post => postSelectorCB.Items.Add(new ContractPostItem(post)));
            postSelectorCB.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the selected post into the post view together with the stored ProjectId.
        /// </summary>
        private void postSelectorCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            var postItem = postSelectorCB.SelectedItem as ContractPostItem;

            terContractPostView.SetContractPost(postItem.ContractPost, ProjectId);
        }

        /// <summary>
        /// Opens the detail form for the currently selected post using the same ProjectId.
        /// </summary>
        private void moreButton_Click(object sender, EventArgs e)
        {
            var postItem = postSelectorCB.SelectedItem as ContractPostItem;

            ContractPostUtil.ShowInfoForm(ProjectId, postItem.ContractPost, this, false);
        }
    }
}
