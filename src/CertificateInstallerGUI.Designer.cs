namespace BrisaVan
{
    partial class CertificateInstallerGUI
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateInstallerGUI));
            this.btnCertManagement = new System.Windows.Forms.PictureBox();
            this.btnGenerateCSR = new System.Windows.Forms.PictureBox();
            this.btnSysCertInstall = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnCertManagement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGenerateCSR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSysCertInstall)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCertManagement
            // 
            this.btnCertManagement.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCertManagement.Image = global::BrisaVan.Properties.Resources.CertificateManagementButtonTh;
            this.btnCertManagement.Location = new System.Drawing.Point(101, 409);
            this.btnCertManagement.Margin = new System.Windows.Forms.Padding(4);
            this.btnCertManagement.Name = "btnCertManagement";
            this.btnCertManagement.Size = new System.Drawing.Size(673, 111);
            this.btnCertManagement.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnCertManagement.TabIndex = 2;
            this.btnCertManagement.TabStop = false;
            this.btnCertManagement.Click += new System.EventHandler(this.btnCertManagement_Click);
            // 
            // btnGenerateCSR
            // 
            this.btnGenerateCSR.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnGenerateCSR.Image = global::BrisaVan.Properties.Resources.CSRGenerateButtonTh;
            this.btnGenerateCSR.Location = new System.Drawing.Point(101, 258);
            this.btnGenerateCSR.Margin = new System.Windows.Forms.Padding(4);
            this.btnGenerateCSR.Name = "btnGenerateCSR";
            this.btnGenerateCSR.Size = new System.Drawing.Size(673, 116);
            this.btnGenerateCSR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnGenerateCSR.TabIndex = 1;
            this.btnGenerateCSR.TabStop = false;
            this.btnGenerateCSR.Click += new System.EventHandler(this.btnGenerateCSR_Click);
            // 
            // btnSysCertInstall
            // 
            this.btnSysCertInstall.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSysCertInstall.Image = global::BrisaVan.Properties.Resources.SystemCertButtonTh;
            this.btnSysCertInstall.Location = new System.Drawing.Point(101, 108);
            this.btnSysCertInstall.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSysCertInstall.Name = "btnSysCertInstall";
            this.btnSysCertInstall.Size = new System.Drawing.Size(673, 116);
            this.btnSysCertInstall.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnSysCertInstall.TabIndex = 0;
            this.btnSysCertInstall.TabStop = false;
            this.btnSysCertInstall.Click += new System.EventHandler(this.btnSysCertInstall_Click);
            // 
            // CertificateInstallerGUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(909, 556);
            this.Controls.Add(this.btnCertManagement);
            this.Controls.Add(this.btnGenerateCSR);
            this.Controls.Add(this.btnSysCertInstall);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "CertificateInstallerGUI";
            this.Padding = new System.Windows.Forms.Padding(20, 74, 20, 20);
            this.Resizable = false;
            this.Text = "SOLRIVIK CA Certificate Utility ";
            this.Load += new System.EventHandler(this.CertificateInstallerGUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnCertManagement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnGenerateCSR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSysCertInstall)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox btnSysCertInstall;
        private System.Windows.Forms.PictureBox btnGenerateCSR;
        private System.Windows.Forms.PictureBox btnCertManagement;
    }
}
