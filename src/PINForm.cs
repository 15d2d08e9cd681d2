/*
 * Collects a PIN twice and a target file path, then asks the shared CertManagement object for a
 * PKCS#12 key store protected by that PIN and writes the returned bytes to disk. The
 * CertManagement instance comes in through the constructor and is only used once the export button
 * passes every check. The save path is picked through one SaveFileDialog, opened from either the
 * icon or the path box, and its FileName is read again at export time. Checks run in a fixed
 * order: empty PIN, mismatched PIN, then empty path.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace BrisaVan
{
    public partial class PINForm : MetroFramework.Forms.MetroForm
    {
        private CertManagement certMgr;
        #region Constructor
        public PINForm(CertManagement certManagement)
        {
            InitializeComponent();
            this.certMgr = certManagement;
        }
        #endregion

        #region Initialize Form
        private void PINForm_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region Handle Event
        private void btnSaveDialog_Click(object sender, EventArgs e)
        {
            openSaveDialog();
        }

        private void txtSaveAsPath_Click(object sender, EventArgs e)
        {
            openSaveDialog();
        }

        /// <summary>
        /// The dialog's return value is not read; the path box is updated only when FileName is
        /// non-empty.
        /// </summary>
        private void openSaveDialog()
        {
            saveDialog.ShowDialog();
            if (!saveDialog.FileName.Equals(""))
            {
                txtSaveAsPath.Text = saveDialog.FileName;
            }
        }

        /// <summary>
        /// Clicking into the confirm box before a PIN is entered clears both boxes and sends focus
        /// back to the first one, so the confirmation is typed after the PIN.
        /// </summary>
        private void txtConfirmPwd_Click(object sender, EventArgs e)
        {
            string password = txtPassword.Text;
            if (string.IsNullOrWhiteSpace(password))
            {
                txtConfirmPwd.Text = "";
                txtPassword.Text = "";
                txtPassword.Focus();
                MessageBox.Show("กรุณาใส่รหัสผ่าน", "Invalid KeyStore PIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnExportKeyStore_Click(object sender, EventArgs e)
        {
            string password = txtPassword.Text;
            string confirmPassword = txtConfirmPwd.Text;
            // The path comes from the dialog rather than from txtSaveAsPath, so text typed by hand
            // into the box is not where the file gets written.
            string savedLocation = saveDialog.FileName;

            if (string.IsNullOrWhiteSpace(password) || string.IsNullOrWhiteSpace(confirmPassword))
            {
                //Password for KeyStore is Empty.
                txtConfirmPwd.Text = "";
                txtPassword.Text = "";
                txtPassword.Focus();
                MessageBox.Show("กรุณาใส่รหัสผ่าน", "Invalid KeyStore PIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!string.Equals(password, confirmPassword))
            {
                //Password data is not same.
                txtConfirmPwd.Text = "";
                txtPassword.Text = "";
                txtPassword.Focus();
                MessageBox.Show("รหัสผ่านผิดพลาด, กรุณาตรวจสอบรหัสผ่านของท่านอีกครั้ง", "Invalid KeyStore PIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (string.IsNullOrWhiteSpace(savedLocation))
            {
                //File saved location is empty.
                MessageBox.Show("กรุณาเลือกที่จัดเก็บ KeyStore", "Invalid Key Store Location", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                //All input is valid.
                byte[] certPKCS12 = this.certMgr.exportP12(password);
                // Returning here skips File.WriteAllBytes, so no file is created and the form
                // stays open.
                if (certPKCS12 == null)
                {
                    // No valid certificate with this serial is in the Personal store, so nothing is written.
                    MessageBox.Show("ไม่สามารถสร้าง KeyStore ได้ กรุณาติดต่อเจ้าหน้าที่", "KeyStore export failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // WriteAllBytes creates or overwrites the chosen file; exceptions from it are not
                // caught in this handler.
                File.WriteAllBytes(saveDialog.FileName, certPKCS12);
                string title = "KeyStore export complete";
                if (MessageBox.Show("KeyStore ของใบรับรองอิเล็กทรอนิกส์ได้ถูกสร้างขึ้นสมบูรณ์แล้ว", title
                    , MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    Close();                                        // Close export p12 PIN form.
                }
            }
        }
        #endregion
    }
}
