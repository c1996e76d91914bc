namespace Quaribex.Update
{
    partial class UpdateForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateForm));
            this.UpdateLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.UpdateLabel = new System.Windows.Forms.Label();
            this.UpdateListView = new System.Windows.Forms.ListView();
            this.UpdateImageList = new System.Windows.Forms.ImageList(this.components);
            this.DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.OptionsButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.InstallButton = new System.Windows.Forms.Button();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.UpdateProgressBar = new System.Windows.Forms.ProgressBar();
            this.UpdateLayoutPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // UpdateLayoutPanel
            // 
            resources.ApplyResources(this.UpdateLayoutPanel, "UpdateLayoutPanel");
            this.UpdateLayoutPanel.Controls.Add(this.UpdateLabel, 0, 0);
            this.UpdateLayoutPanel.Controls.Add(this.UpdateListView, 0, 1);
            this.UpdateLayoutPanel.Controls.Add(this.DescriptionTextBox, 0, 2);
            this.UpdateLayoutPanel.Controls.Add(this.BottomPanel, 0, 4);
            this.UpdateLayoutPanel.Controls.Add(this.StatusLabel, 0, 3);
            this.UpdateLayoutPanel.Name = "UpdateLayoutPanel";
            // 
            // UpdateLabel
            // 
            resources.ApplyResources(this.UpdateLabel, "UpdateLabel");
            this.UpdateLabel.Name = "UpdateLabel";
            // 
            // UpdateListView
            // 
            this.UpdateListView.CheckBoxes = true;
            resources.ApplyResources(this.UpdateListView, "UpdateListView");
            this.UpdateListView.Name = "UpdateListView";
            this.UpdateListView.SmallImageList = this.UpdateImageList;
            this.UpdateListView.UseCompatibleStateImageBehavior = false;
            this.UpdateListView.View = System.Windows.Forms.View.Details;
            this.UpdateListView.SelectedIndexChanged += new System.EventHandler(this.UpdateListView_SelectedIndexChanged);
            // 
            // UpdateImageList
            // 
            this.UpdateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("UpdateImageList.ImageStream")));
            this.UpdateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.UpdateImageList.Images.SetKeyName(0, "update16.png");
            // 
            // DescriptionTextBox
            // 
            resources.ApplyResources(this.DescriptionTextBox, "DescriptionTextBox");
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.UpdateProgressBar);
            this.BottomPanel.Controls.Add(this.ButtonPanel);
            resources.ApplyResources(this.BottomPanel, "BottomPanel");
            this.BottomPanel.Name = "BottomPanel";
            // 
            // OptionsButton
            // 
            resources.ApplyResources(this.OptionsButton, "OptionsButton");
            this.OptionsButton.Name = "OptionsButton";
            this.OptionsButton.UseVisualStyleBackColor = true;
            this.OptionsButton.Click += new System.EventHandler(this.OptionsButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // InstallButton
            // 
            resources.ApplyResources(this.InstallButton, "InstallButton");
            this.InstallButton.Name = "InstallButton";
            this.InstallButton.UseVisualStyleBackColor = true;
            this.InstallButton.Click += new System.EventHandler(this.InstallButton_Click);
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoEllipsis = true;
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            this.StatusLabel.Name = "StatusLabel";
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.CloseButton);
            this.ButtonPanel.Controls.Add(this.OptionsButton);
            this.ButtonPanel.Controls.Add(this.InstallButton);
            resources.ApplyResources(this.ButtonPanel, "ButtonPanel");
            this.ButtonPanel.Name = "ButtonPanel";
            // 
            // UpdateProgressBar
            // 
            resources.ApplyResources(this.UpdateProgressBar, "UpdateProgressBar");
            this.UpdateProgressBar.Name = "UpdateProgressBar";
            // 
            // UpdateForm
            // 
            this.AcceptButton = this.InstallButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.UpdateLayoutPanel);
            this.Name = "UpdateForm";
            this.Load += new System.EventHandler(this.UpdateForm_Load);
            this.UpdateLayoutPanel.ResumeLayout(false);
            this.UpdateLayoutPanel.PerformLayout();
            this.BottomPanel.ResumeLayout(false);
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel UpdateLayoutPanel;
        private System.Windows.Forms.Label UpdateLabel;
        private System.Windows.Forms.ListView UpdateListView;
        private System.Windows.Forms.TextBox DescriptionTextBox;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button InstallButton;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Button OptionsButton;
        private System.Windows.Forms.ImageList UpdateImageList;
        private System.Windows.Forms.Panel ButtonPanel;
        private System.Windows.Forms.ProgressBar UpdateProgressBar;
    }
}
