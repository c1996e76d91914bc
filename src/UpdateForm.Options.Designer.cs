namespace Quaribex.Update
{
    partial class OptionsForm
    {
        /// <summary>
        /// Liste des variables de concepteur requise.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.OKButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.NoProxyRadioButton = new System.Windows.Forms.RadioButton();
            this.ManualProxyRadioButton = new System.Windows.Forms.RadioButton();
            this.AutomaticProxyRadioButton = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ProxyPortLabel = new System.Windows.Forms.Label();
            this.ProxyUriLabel = new System.Windows.Forms.Label();
            this.ProxyUriTextBox = new System.Windows.Forms.TextBox();
            this.ProxyPortTextBox = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // NoProxyRadioButton
            // 
            resources.ApplyResources(this.NoProxyRadioButton, "NoProxyRadioButton");
            this.NoProxyRadioButton.Checked = true;
            this.NoProxyRadioButton.Name = "NoProxyRadioButton";
            this.NoProxyRadioButton.TabStop = true;
            this.NoProxyRadioButton.UseVisualStyleBackColor = true;
            // 
            // ManualProxyRadioButton
            // 
            resources.ApplyResources(this.ManualProxyRadioButton, "ManualProxyRadioButton");
            this.ManualProxyRadioButton.Name = "ManualProxyRadioButton";
            this.ManualProxyRadioButton.UseVisualStyleBackColor = true;
            // 
            // AutomaticProxyRadioButton
            // 
            resources.ApplyResources(this.AutomaticProxyRadioButton, "AutomaticProxyRadioButton");
            this.AutomaticProxyRadioButton.Name = "AutomaticProxyRadioButton";
            this.AutomaticProxyRadioButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.ProxyPortLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ProxyUriLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ProxyUriTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ProxyPortTextBox, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ProxyPortLabel
            // 
            resources.ApplyResources(this.ProxyPortLabel, "ProxyPortLabel");
            this.ProxyPortLabel.Name = "ProxyPortLabel";
            // 
            // ProxyUriLabel
            // 
            resources.ApplyResources(this.ProxyUriLabel, "ProxyUriLabel");
            this.ProxyUriLabel.Name = "ProxyUriLabel";
            // 
            // ProxyUriTextBox
            // 
            resources.ApplyResources(this.ProxyUriTextBox, "ProxyUriTextBox");
            this.ProxyUriTextBox.Name = "ProxyUriTextBox";
            // 
            // ProxyPortTextBox
            // 
            resources.ApplyResources(this.ProxyPortTextBox, "ProxyPortTextBox");
            this.ProxyPortTextBox.Name = "ProxyPortTextBox";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.NoProxyRadioButton);
            this.Controls.Add(this.ManualProxyRadioButton);
            this.Controls.Add(this.AutomaticProxyRadioButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.RadioButton NoProxyRadioButton;
        private System.Windows.Forms.RadioButton ManualProxyRadioButton;
        private System.Windows.Forms.RadioButton AutomaticProxyRadioButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label ProxyPortLabel;
        private System.Windows.Forms.Label ProxyUriLabel;
        private System.Windows.Forms.TextBox ProxyUriTextBox;
        private System.Windows.Forms.TextBox ProxyPortTextBox;
    }
}
