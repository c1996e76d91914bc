using System;
using System.Diagnostics;
using System.Windows.Forms;
using Quaribex.Update.Properties;

namespace Quaribex.Update
{
    /// <summary>
    /// OptionsForm
    /// </summary>
    public partial class OptionsForm : Form
    {
        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsForm"/> class.
        /// </summary>
        public OptionsForm()
        {
            InitializeComponent();
        }

        #endregion

        #region OptionsForm event handlers

        /// <summary>
        /// Handles the Load event of the OptionsForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void OptionsForm_Load(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLine(this.GetType().Name + ": Loading options");
                Options objOptions = OptionsHelper.Load();

                // Any value other than None or Manual, including unknown ones, selects the
                // Automatic button.
                switch (objOptions.ProxyConfig)
                {
                    case ProxyConfig.None:
                        NoProxyRadioButton.Checked = true;
                        break;
                    case ProxyConfig.Manual:
                        ManualProxyRadioButton.Checked = true;
                        break;
                    case ProxyConfig.Automatic:
                    default:
                        AutomaticProxyRadioButton.Checked = true;
                        break;
                }

                ProxyUriTextBox.Text = objOptions.ProxyUri;
                ProxyPortTextBox.Text = objOptions.ProxyPort;
            }
            catch (Exception ex)
            {
                // On failure the designer defaults stay visible: No proxy checked and both boxes
                // empty.
                Trace.WriteLine(ex);
                MessageBox.Show(
                    Resources.ExceptionOptionsCannotLoad,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Button event handlers

        /// <summary>
        /// Handles the Click event of the OKButton.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLine(this.GetType().Name + ": Saving options");
                // Built from a new instance rather than the loaded one, so only these three values
                // come from the form.
                Options objOptions = new Options();

                // If no button is checked, Automatic is saved, matching how Load treats unknown
                // values.
                if (NoProxyRadioButton.Checked)
                {
                    objOptions.ProxyConfig = ProxyConfig.None;
                }
                else if (AutomaticProxyRadioButton.Checked)
                {
                    objOptions.ProxyConfig = ProxyConfig.Automatic;
                }
                else if (ManualProxyRadioButton.Checked)
                {
                    objOptions.ProxyConfig = ProxyConfig.Manual;
                }
                else
                {
                    objOptions.ProxyConfig = ProxyConfig.Automatic;
                }

                objOptions.ProxyUri = ProxyUriTextBox.Text.Trim();
                // The port is kept as trimmed text; nothing here checks that it is numeric.
                objOptions.ProxyPort = ProxyPortTextBox.Text.Trim();

                OptionsHelper.Save(objOptions);

                //Exit
                this.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                MessageBox.Show(
                    Resources.ExceptionOptionsCannotSave,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the CloseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            //Exit
            this.Close();
        }

        #endregion
    }
}
