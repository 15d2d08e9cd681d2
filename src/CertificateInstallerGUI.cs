/*
 * Provides the main window of a small certificate utility with three actions: installing the
 * system CA certificates, generating and saving a CSR, and installing a certificate issued for an
 * earlier request. The install action loads the chosen file through CertManagement. If the
 * certificate already has a private key (from the file or the REQUEST store), it goes straight
 * into the Personal store; otherwise the Personal store is searched for a matching key. After a
 * successful install, or when a duplicate is detected, the user can open PINForm with the same
 * CertManagement object to build a key store. User-facing messages are in Thai; failures are shown
 * as error boxes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
namespace BrisaVan
{
    public partial class CertificateInstallerGUI : MetroForm
    {
        /**
         * Constructor
         */
        public CertificateInstallerGUI()
        {
            // Creates the controls and wires the three picture-box click handlers to the methods
            // below.
            InitializeComponent();
        }

        /**
         * On load function
         */
        private void CertificateInstallerGUI_Load(object sender, EventArgs e)
        {
        }

        /**
         * Install system certificate button click event handler
         */
        private void btnSysCertInstall_Click(object sender, EventArgs e)
        {
            // The result message is filled by whichever branch runs; every path that reaches the
            // final box sets it first.
            string message = "";
            MessageBoxIcon icon = MessageBoxIcon.Information;
            string title = "SOLRIVIK CA System Certificate Installation";
            // The three answers map to three actions: Yes installs the production and the test
            // certificates, No installs only production, and Cancel does nothing.
            DialogResult result = MessageBox.Show("ท่านต้องการติดตั้งใบรับรองอิเล็กทรอนิกส์ของระบบทดสอบด้วยหรือไม่", title, MessageBoxButtons.YesNoCancel, icon);

            if (result == DialogResult.Yes)
            {
                // Because && short-circuits, the test certificate is not attempted when the
                // production install fails.
                if (SystemCertInstall.InstallProductionCert() && SystemCertInstall.InstallTestCert())
                {
                    message = "ติดตั้ง ใบรับรองอิเล็กทรอนิกส์สำหรับระบบปฏิบัตการเสร็จสมบูรณ์";
                }
                else
                {
                    message = "พบข้อผิดพลาดในการติดตั้งใบรับรอง กรุณาติดต่อเจ้าหน้าที่";
                    icon = MessageBoxIcon.Error;
                }
            }
            else if (result == DialogResult.No)
            {
                // Same outcome messages as the Yes branch, but only the production certificate is
                // installed.
                if (SystemCertInstall.InstallProductionCert())
                {
                    message = "ติดตั้ง ใบรับรองอิเล็กทรอนิกส์สำหรับระบบปฏิบัตการเสร็จสมบูรณ์";
                }
                else
                {
                    message = "พบข้อผิดพลาดในการติดตั้งใบรับรอง กรุณาติดต่อเจ้าหน้าที่";
                    icon = MessageBoxIcon.Error;
                }
            }
            else if (result == DialogResult.Cancel)
            {
                // Cancel leaves without showing a result box.
                return;
            }

            // Shows success with the Information icon, or the failure text with the Error icon set
            // above.
            MessageBox.Show(message, title, MessageBoxButtons.OK, icon);
        }

        /**
         * Generate CSR button click event handler 
         */
        private void btnGenerateCSR_Click(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog()
            {
                RestoreDirectory = true,
                Title = "Save CSR as",
                Filter = "Certificate Signing Request files (*.csr)|*.csr|All files (*.*)|*.*",
                AddExtension = true,
                CheckPathExists = true,
            };
            // Nothing is generated unless the user confirms a file name.
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                CSRGenerator csrGen = new CSRGenerator();
                // Generation also creates the CSP key and the REQUEST store entry, so the key
                // already exists before the file is written.
                string csr = csrGen.generateCSR("ANY CSP");

                //Output the CSR file.
                Stream outputStream = File.Open(fileDialog.FileName, FileMode.Create);
                StreamWriter textWriter = new StreamWriter(outputStream);
                textWriter.Write(csr);
                // Closing the writer flushes the text and also closes the underlying file stream.
                textWriter.Close();

                string titleText = "SOLRIVIK CA's CSR generated complete";
                MessageBox.Show("ไฟล์คำขอใบรับรองอิเล็กทรอนิกส์ได้ถูกสร้างขึ้นสมบูรณ์แล้ว", titleText, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /**
         * Manage certificate button click event handler
         */
        private void btnCertManagement_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                RestoreDirectory = true,
                Title = "Browse your certificate",
                Filter = "Certificate files (*.cer,*.crt)|*.cer;*.crt|PEM files (*.pem)|*.pem|All files (*.*)|*.*",
                AddExtension = true,
                CheckPathExists = true,
                CheckFileExists = true
            };
            // The dialog result is ignored; a cancelled dialog leaves FileName empty, and the
            // check below catches that.
            openFileDialog.ShowDialog();
            if (!String.IsNullOrEmpty(openFileDialog.FileName))
            {
                // By now the constructor has already tried to attach a private key from the
                // REQUEST store.
                CertManagement certMgmt = new CertManagement(openFileDialog.FileName);
                // Null means the file itself could not be read as a certificate.
                if (certMgmt.myCertificate == null)
                {
                    MessageBox.Show("ไม่สามารถติดตั้งใบรับรองได้ กรุณาติดต่อเจ้าหน้าที่", "Certificate Installation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A private key here came from the file or from a matching request entry, so the
                // certificate can be installed directly.
                if (certMgmt.myCertificate.HasPrivateKey)
                {
                    bool install = certMgmt.installPersonalCertificate();

                    if (install)
                    {
                        if (MessageBox.Show("ติดตั้งใบรับรองอิเล็กทรอนิกส์ได้ถูกสร้างขึ้นสมบูรณ์แล้ว, ท่านต้องการสร้าง Key Store สำหรับใบรับรองอิเล็กทรอนิกส์นี้ด้วยหรือไม่", "Certificate Installation Successful", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // The same CertManagement instance is passed on, and its certificate
                            // is now in the Personal store.
                            PINForm setP12PW = new PINForm(certMgmt);
                            setP12PW.ShowDialog();
                        }
                        return;
                    }
                    else
                    {
                        MessageBox.Show("ไม่สามารถติดตั้งใบรับรองได้ กรุณาติดต่อเจ้าหน้าที่", "Certificate Installation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // No request key was found, so the Personal store is searched for a
                    // certificate installed earlier with the same key.
                    certMgmt.findCertPrivateKey();
                    if (certMgmt.myCertificate.HasPrivateKey)
                    {
                        // A duplicate with the same serial is already installed, so it is not
                        // added again; the user is warned and may still build a key store.
                        if (certMgmt.similarCertificate)
                        {
                            MessageBox.Show("พบใบรับรองอิเล็กทรอนิกส์ซ้ำในระบบของท่าน", "Certificate Installation Successful", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            if (MessageBox.Show("ท่านต้องการสร้าง Key Store สำหรับใบรับรองอิเล็กทรอนิกส์นี้ด้วยหรือไม่", "Certificate Installation Successful", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                PINForm setP12PW = new PINForm(certMgmt);
                                setP12PW.ShowDialog();
                            }
                        }
                        else
                        {
                            // Only the key came from a different Personal certificate, so this
                            // certificate is installed as a new entry.
                            bool install = certMgmt.installPersonalCertificate();
                            if (install)
                            {
                                if (MessageBox.Show("ติดตั้งใบรับรองอิเล็กทรอนิกส์ได้ถูกสร้างขึ้นสมบูรณ์แล้ว, ท่านต้องการสร้าง Key Store สำหรับใบรับรองอิเล็กทรอนิกส์นี้ด้วยหรือไม่", "Certificate Installation Successful", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    PINForm setP12PW = new PINForm(certMgmt);
                                    setP12PW.ShowDialog();
                                }
                            }
                            else
                            {
                                MessageBox.Show("ไม่สามารถติดตั้งใบรับรองได้ กรุณาติดต่อเจ้าหน้าที่", "Certificate Installation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        // No key was found in either store, so installation is refused.
                        MessageBox.Show("ไม่สามารถติดตั้งใบรับรองได้ ไม่พบคู่กุญแจสำหรับใบรับรองนี้ กรุณาตรวจสอบใหม่อีกครั้ง", "Certificate Installation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
}
