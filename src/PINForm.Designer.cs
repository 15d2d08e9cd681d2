namespace BrisaVan
{
    partial class PINForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PINForm));
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.txtPassword = new MetroFramework.Controls.MetroTextBox();
            this.txtConfirmPwd = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.txtSaveAsPath = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.btnSaveDialog = new System.Windows.Forms.PictureBox();
            this.btnExportKeyStore = new MetroFramework.Controls.MetroButton();
            this.saveDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveDialog)).BeginInit();
            this.SuspendLayout();
            // 
            // metroLabel1
            // 
            this.metroLabel1.AutoSize = true;
            this.metroLabel1.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel1.Location = new System.Drawing.Point(43, 104);
            this.metroLabel1.Name = "metroLabel1";
            this.metroLabel1.Size = new System.Drawing.Size(105, 20);
            this.metroLabel1.TabIndex = 0;
            this.metroLabel1.Text = "Key store PIN";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(237, 91);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '●';
            this.txtPassword.Size = new System.Drawing.Size(412, 33);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtConfirmPwd
            // 
            this.txtConfirmPwd.Location = new System.Drawing.Point(237, 141);
            this.txtConfirmPwd.Name = "txtConfirmPwd";
            this.txtConfirmPwd.PasswordChar = '●';
            this.txtConfirmPwd.Size = new System.Drawing.Size(412, 33);
            this.txtConfirmPwd.TabIndex = 2;
            this.txtConfirmPwd.UseSystemPasswordChar = true;
            this.txtConfirmPwd.Click += new System.EventHandler(this.txtConfirmPwd_Click);
            // 
            // metroLabel2
            // 
            this.metroLabel2.AutoSize = true;
            this.metroLabel2.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel2.Location = new System.Drawing.Point(43, 154);
            this.metroLabel2.Name = "metroLabel2";
            this.metroLabel2.Size = new System.Drawing.Size(164, 20);
            this.metroLabel2.TabIndex = 2;
            this.metroLabel2.Text = "Confirm key store PIN";
            // 
            // txtSaveAsPath
            // 
            this.txtSaveAsPath.Location = new System.Drawing.Point(237, 195);
            this.txtSaveAsPath.Name = "txtSaveAsPath";
            this.txtSaveAsPath.Size = new System.Drawing.Size(412, 33);
            this.txtSaveAsPath.TabIndex = 3;
            this.txtSaveAsPath.Click += new System.EventHandler(this.txtSaveAsPath_Click);
            // 
            // metroLabel3
            // 
            this.metroLabel3.AutoSize = true;
            this.metroLabel3.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel3.Location = new System.Drawing.Point(43, 208);
            this.metroLabel3.Name = "metroLabel3";
            this.metroLabel3.Size = new System.Drawing.Size(136, 20);
            this.metroLabel3.TabIndex = 5;
            this.metroLabel3.Text = "P12 Save Location";
            // 
            // btnSaveDialog
            // 
            this.btnSaveDialog.Image = global::BrisaVan.Properties.Resources.Save_icon;
            this.btnSaveDialog.Location = new System.Drawing.Point(661, 184);
            this.btnSaveDialog.Name = "btnSaveDialog";
            this.btnSaveDialog.Size = new System.Drawing.Size(46, 44);
            this.btnSaveDialog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnSaveDialog.TabIndex = 6;
            this.btnSaveDialog.TabStop = false;
            this.btnSaveDialog.Click += new System.EventHandler(this.btnSaveDialog_Click);
            // 
            // btnExportKeyStore
            // 
            this.btnExportKeyStore.Location = new System.Drawing.Point(579, 252);
            this.btnExportKeyStore.Name = "btnExportKeyStore";
            this.btnExportKeyStore.Size = new System.Drawing.Size(128, 38);
            this.btnExportKeyStore.TabIndex = 7;
            this.btnExportKeyStore.Text = "Export Key Store";
            this.btnExportKeyStore.Click += new System.EventHandler(this.btnExportKeyStore_Click);
            // 
            // saveDialog
            // 
            this.saveDialog.Filter = "PKCS#12 Keystore (*.p12)|*.p12|Personal Information Exchange (*.pfx)|*.pfx|All fil" +
    "es(*.*)|*.*";
            this.saveDialog.RestoreDirectory = true;
            // 
            // PINForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(740, 313);
            this.Controls.Add(this.btnExportKeyStore);
            this.Controls.Add(this.btnSaveDialog);
            this.Controls.Add(this.metroLabel3);
            this.Controls.Add(this.txtSaveAsPath);
            this.Controls.Add(this.txtConfirmPwd);
            this.Controls.Add(this.metroLabel2);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.metroLabel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Strikeout))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PINForm";
            this.Padding = new System.Windows.Forms.Padding(22, 60, 22, 20);
            this.Text = "PKCS12 KeyStore Export Utility";
            this.Load += new System.EventHandler(this.PINForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveDialog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MetroFramework.Controls.MetroLabel metroLabel1;
        private MetroFramework.Controls.MetroTextBox txtPassword;
        private MetroFramework.Controls.MetroTextBox txtConfirmPwd;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroTextBox txtSaveAsPath;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private System.Windows.Forms.PictureBox btnSaveDialog;
        private MetroFramework.Controls.MetroButton btnExportKeyStore;
        private System.Windows.Forms.SaveFileDialog saveDialog;
    }
}
