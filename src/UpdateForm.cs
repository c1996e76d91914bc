using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Quaribex.Update.Properties;

namespace Quaribex.Update
{
    /// <summary>
    /// UpdateForm
    /// </summary>
    public partial class UpdateForm : Form
    {
        #region Fields

        SynchronizationContext _SyncContext;

        #endregion

        #region .ctor

        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateForm()
        {
            InitializeComponent();

            // Read after InitializeComponent, because creating the first control installs the
            // Windows Forms context on this thread. It is still null if no such context was
            // installed.
            _SyncContext = SynchronizationContext.Current;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the Load event of the UpdateForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void UpdateForm_Load(object sender, EventArgs e)
        {
            // Also called from the install handler's finally block to rebuild the list after
            // installing.
            try
            {
                //Get available update information
                Dictionary<Guid, ProductDescription> productUpdates
                    = ProductDescription.GetAvailableProductUpdates();

                //Check installed application(s) with available update
                Dictionary<Guid, InstallationDescription> installedProducts
                    = MSIInstaller.EnumInstalledProducts(productUpdates);

                UpdateUI(installedProducts, productUpdates);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(
                    Resources.ExceptionUpdateCannotLoad,
                    this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The install button is not touched here, so after a failed reload it stays
                // disabled.
                UpdateLabel.Text = Resources.MessageUpdateCannotLoad;
                UpdateListView.Clear();
                DescriptionTextBox.Text = string.Empty;
                UpdateProgressBar.Value = 0;
                StatusLabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the UpdateListView.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void UpdateListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselecting also raises this event with no selection; the previous description then
            // stays shown.
            if (UpdateListView.SelectedItems.Count > 0)
            {
                ProductDescription productDescription
                    = UpdateListView.SelectedItems[0].Tag as ProductDescription;
                if (productDescription != null)
                {
                    DescriptionTextBox.Text = productDescription.Description;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the OptionsButton.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void OptionsButton_Click(object sender, EventArgs e)
        {
            using (OptionsForm objOptionsForm = new OptionsForm())
            {
                objOptionsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Handles the Click event of the InstallButton.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void InstallButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole download and install runs synchronously on the UI thread, so the
                // controls are disabled to block re-entry.
                InstallButton.Enabled = false;
                CloseButton.Enabled = false;
                UpdateListView.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                if (UpdateListView.CheckedItems.Count < 1)
                {
                    //No update selected, inform & exit
                    MessageBox.Show(
                        Resources.MessageCheckUpdatesToInstall,
                        this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returning still runs the finally block, which re-enables the controls and
                    // reloads the list.
                    return;
                }

                Downloader objDownloader = new Downloader();
                objDownloader.OnProgressUpdate += new EventHandler<ProgressEventArgs>(objDownloader_OnProgressUpdate);
                Dictionary<string, string> dctExtracts = new Dictionary<string, string>();
                // All downloads finish before any install starts. Two checked items with the same
                // download URI make Add throw, which is reported as an install failure.
                foreach (ListViewItem item in UpdateListView.CheckedItems)
                {
                    ProductDescription productUpdate
                            = item.Tag as ProductDescription;
                    if (productUpdate != null)
                    {
                        //Download & extract
                        string extract
                            = objDownloader.DownloadAndExtract(productUpdate.DownloadUri);

                        //Installs later because the MSIInstaller singleton must be used
                        dctExtracts.Add(productUpdate.DownloadUri.AbsoluteUri, extract);
                    }
                }

                //Now install (the MSIInstaller singleton is used here)
                MSIInstaller.SingleInstance.OnProgressUpdate += new EventHandler<ProgressEventArgs>(objDownloader_OnProgressUpdate);
                // Same checked items in the same order as the first pass, so every lookup below
                // finds its key.
                foreach (ListViewItem item in UpdateListView.CheckedItems)
                {
                    ProductDescription productUpdate
                            = item.Tag as ProductDescription;
                    if (productUpdate != null)
                    {
                        //Get MSI extract directory path
                        string path = dctExtracts[productUpdate.DownloadUri.AbsoluteUri];

                        //Install quietly
                        MSIInstaller.SingleInstance.Install(path, productUpdate.CommandLine);
                    }
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(
                    Resources.ExceptionUpdateCannotInstall,
                    this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The finally block still runs after this call, including the reload.
                Application.Exit();
            }
            finally
            {
                // Removing a new delegate works because delegates compare equal by target and
                // method. On the empty-selection path nothing was added, and the removal does
                // nothing.
                MSIInstaller.SingleInstance.OnProgressUpdate -= new EventHandler<ProgressEventArgs>(objDownloader_OnProgressUpdate);
                // Left disabled; UpdateUI re-enables it only if updates remain after the reload.
                InstallButton.Enabled = false;
                CloseButton.Enabled = true;
                UpdateListView.Enabled = true;
                Cursor.Current = Cursors.Default;
                // Installed products now report their new version, so they drop out of the list.
                UpdateForm_Load(this, EventArgs.Empty); // Initiate search for further updates
            }
        }

        /// <summary>
        /// Handles the OnProgressUpdate event of the objDownloader control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        void objDownloader_OnProgressUpdate(object sender, ProgressEventArgs e)
        {
            try
            {
                // Without a context the progress is applied directly on the raising thread.
                if (_SyncContext == null) // NULL reference if no synchronization context
                {
                    UpdateProgress(e);
                }
                else
                {
                    // Send blocks until the UI has been updated, keeping the bar in step with the
                    // work.
                    _SyncContext.Send(new SendOrPostCallback(UpdateProgress), e);
                }
            }
            catch (Exception ex)
            {
                // Progress errors are only traced so that they never abort a download or install.
                Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="args">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void UpdateProgress(Object args)
        {
            ProgressEventArgs e = (ProgressEventArgs)args;

            UpdateProgressBar.Minimum = 0;
            // Maximum is set before Value. A Value outside Minimum..Maximum throws, and that is
            // caught by the caller. For example, Total 0 with Current 0 is accepted.
            UpdateProgressBar.Maximum = e.Total;
            UpdateProgressBar.Value = e.Current;

            switch (e.Action)
            {
                case Action.Download:
                    StatusLabel.Text = string.Format(
                        Resources.Culture,
                        Resources.MessageStatusDownloading,
                        e.FileName);
                    break;
                case Action.Extraction:
                    StatusLabel.Text = string.Format(
                        Resources.Culture,
                        Resources.MessageStatusExtracting,
                        e.FileName);
                    break;
                case Action.Installation:
                // Unknown actions are shown as an installation.
                default:
                    StatusLabel.Text = string.Format(
                        Resources.Culture,
                        Resources.MessageStatusInstalling,
                        e.FileName);
                    break;
            }
        }

        /// <summary>
        /// Handles the Click event of the CloseButton.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Updates the UI.
        /// </summary>
        private void UpdateUI(
            Dictionary<Guid, InstallationDescription> installedProducts,
            Dictionary<Guid, ProductDescription> productUpdates)
        {
            // Clear removes the columns as well as the items, so the headers are rebuilt on every
            // call.
            UpdateListView.Clear();
            DescriptionTextBox.Text = string.Empty;
            UpdateProgressBar.Value = 0;
            bool updateAvailable = false;

            //productColumn Header
            ColumnHeader header = UpdateListView.Columns.Add(Resources.ListViewColumnProduct);
            header.Width = 200;
            //installedVersionColumn Header
            header = UpdateListView.Columns.Add(Resources.ListViewColumnCurrentVersion);
            header.Width = 92;
            //availableVersionColumn Header
            header = UpdateListView.Columns.Add(Resources.ListViewColumnNewVersion);
            header.Width = 92;

            foreach (var item in installedProducts)
            {
                //Check if an update is available
                if (productUpdates.ContainsKey(item.Key))
                {
                    // Only a strictly newer version is listed; equal or older versions are
                    // skipped.
                    if (item.Value.Version < productUpdates[item.Key].Version)
                    {
                        ListViewItem listItem = new ListViewItem(
                            new string[] {
                                productUpdates[item.Key].ProductName,
                                item.Value.Version.ToString(),
                                productUpdates[item.Key].Version.ToString() },
                            0);
                        ProductDescription productUpdateDescription = productUpdates[item.Key];
                        // Writes onto the shared description object from productUpdates; Install
                        // later passes this command line.
                        productUpdateDescription.CommandLine = item.Value.CommandLine;
                        listItem.Tag = productUpdateDescription;
                        UpdateListView.Items.Add(listItem);
                        updateAvailable = true;
                    }
                }
            }

            // Install is enabled only when at least one item was listed.
            if (updateAvailable)
            {
                UpdateLabel.Text = Resources.MessageUpdateAvailable;
                StatusLabel.Text = string.Empty;
                InstallButton.Enabled = true;
            }
            else
            {
                UpdateLabel.Text = Resources.MessageUpdateNone;
                StatusLabel.Text = string.Empty;
                InstallButton.Enabled = false;
            }
        }

        #endregion
    }
}
