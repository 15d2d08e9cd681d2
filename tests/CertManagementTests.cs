/*
 * Tests CertManagement against the throwaway stores set up by Sandbox. One user certificate,
 * signed by the script under stubs/ca and installed with its key, is built lazily once and shared
 * by the tests that need it. Other tests use files from src/Properties or a self-signed
 * certificate. They check loading a certificate file, how findCertPrivateKey pairs it with a key
 * in the Personal store and sets similarCertificate, what exportP12 writes, and what the PIN form
 * does with an untrusted chain.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Crypto.Parameters;
using Xunit;

namespace BrisaVan.Tests
{
    public class CertManagementTests : Sandbox
    {
        /// <summary>
        /// A certificate issued by the stand-in CA, put into the Personal store with its key by
        /// Mono's certmgr, with the production root and intermediate trusted through cert-sync.
        /// </summary>
        private static readonly Lazy<string> installedCertificate = new Lazy<string>(() =>
        {
            string properties = Path.Combine(Repo, "src", "Properties");
            // Root and intermediate are joined into one bundle so that the single cert-sync call
            // below trusts both.
            File.WriteAllText(Path.Combine(Home, "ca.pem"), File.ReadAllText(Path.Combine(properties, "NRCA_ROOT.cer")) + File.ReadAllText(Path.Combine(properties, "SOLRIVIK_CA_INTERMEDIATE.cer")));
            // Runs in Home, so user.key and user.csr land beside ca.pem; -nodes leaves the key
            // unencrypted for the pkcs12 step to read.
            Run("openssl", "req -new -newkey rsa:2048 -nodes -keyout user.key -subj /CN=User -out user.csr");
            Run(Path.Combine(Repo, "stubs", "ca", "sign"), "user.csr user.cer");
            AddToPersonalStoreWithKey("user");
            Run("cert-sync", "--user ca.pem");
            // Callers get the certificate file, without its key; the key is reached only through
            // the store.
            return Path.Combine(Home, "user.cer");
        });

        /// <summary>Puts NAME.cer and its key, NAME.key, into the Personal store with Mono's certmgr.</summary>
        private static void AddToPersonalStoreWithKey(string name)
        {
            // The export password must equal the -p value given to certmgr in the key import that
            // follows.
            Run("openssl", "pkcs12 -export -in " + name + ".cer -inkey " + name + ".key -out " + name + ".p12 -passout pass:secret -macalg sha1 -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES");
            // The certificate alone goes into My first; the next call attaches the key from the
            // PKCS#12 file.
            Run("certmgr", "-add -c My " + name + ".cer");
            Run("certmgr", "-importKey -c -p secret My " + name + ".p12");
        }

        [Fact]
        public void FileThatIsNoCertificateLeavesCertificateNull()
        {
            string file = Path.Combine(Home, "not-a-certificate.cer");
            File.WriteAllText(file, "not a certificate");

            // Text that does not parse as a certificate yields null rather than a thrown
            // exception.
            Assert.Null(new CertManagement(file).myCertificate);
        }

        [Fact]
        public void CertificateWithoutKeyInAnyStoreHasNoPrivateKey()
        {
            // The Personal store holds another certificate, with its key.
            _ = installedCertificate.Value;
            // No key for this intermediate exists in any store, so the search finds nothing to
            // pair it with.
            CertManagement certManagement = new CertManagement(Path.Combine(Repo, "src", "Properties", "SOLRIVIK_CA_INTERMEDIATE_TEST.cer"));
            certManagement.findCertPrivateKey();

            Assert.False(certManagement.myCertificate.HasPrivateKey);
            Assert.False(certManagement.similarCertificate);
        }

        [Fact]
        public void CertificateInstalledWithItsKeyIsSimilarAndHasPrivateKey()
        {
            CertManagement certManagement = new CertManagement(installedCertificate.Value);
            // Loaded from the .cer file alone the certificate has no key; only findCertPrivateKey
            // attaches one.
            Assert.False(certManagement.myCertificate.HasPrivateKey);
            certManagement.findCertPrivateKey();

            Assert.True(certManagement.similarCertificate);
            Assert.True(certManagement.myCertificate.HasPrivateKey);
        }

        [Fact]
        public void ExportP12HoldsPrivateKeyAndChainUnderPin()
        {
            CertManagement certManagement = new CertManagement(installedCertificate.Value);
            certManagement.findCertPrivateKey();

            // exportP12 returns the PKCS#12 bytes protected by the PIN, so the same PIN must open
            // them.
            Pkcs12Store keyStore = new Pkcs12Store(new MemoryStream(certManagement.exportP12("1234")), "1234".ToCharArray());

            // Single throws unless exactly one alias holds a key.
            string alias = keyStore.Aliases.Cast<string>().Single(keyStore.IsKeyEntry);
            X509CertificateEntry[] chain = keyStore.GetCertificateChain(alias);
            // Expected order is leaf, intermediate, root; the backslash escapes the comma inside
            // each organization name.
            Assert.Equal(new[] { "CN=User", "O=Stand-in\\, not the real CA,CN=SOLRIVIK CA INTERMEDIATE STAND-IN", "O=Stand-in\\, not the real CA,CN=NRCA ROOT STAND-IN" }, chain.Select(entry => entry.Certificate.SubjectDN.ToString()));
            Assert.Equal(certManagement.myCertificate.RawData, chain[0].Certificate.GetEncoded());
            RsaPrivateCrtKeyParameters privateKey = (RsaPrivateCrtKeyParameters)keyStore.GetKey(alias).Key;
            // An equal modulus shows that the exported key belongs to the leaf certificate.
            Assert.Equal(((RsaKeyParameters)chain[0].Certificate.GetPublicKey()).Modulus, privateKey.Modulus);
        }

        [Fact]
        public void KeyStoreExportOfCertificateWithUntrustedChainWritesNoFile()
        {
            // A self-signed certificate, whose issuer is in no trusted store, so no chain to a
            // trusted root can be built.
            Run("openssl", "req -x509 -newkey rsa:2048 -nodes -keyout self.key -subj /CN=Self -out self.cer");
            AddToPersonalStoreWithKey("self");
            CertManagement certManagement = new CertManagement(Path.Combine(Home, "self.cer"));
            certManagement.findCertPrivateKey();
            string keyStore = Path.Combine(Home, "self-keystore.p12");

            using (PINForm pinForm = new PINForm(certManagement))
            using (Timer closeMessage = new Timer { Interval = 500 })
            {
                pinForm.Show();
                pinForm.Controls["txtPassword"].Text = "1234";
                pinForm.Controls["txtConfirmPwd"].Text = "1234";
                ((SaveFileDialog)typeof(PINForm).GetField("saveDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pinForm)).FileName = keyStore;
                // The timer closes the message box that the export shows.
                closeMessage.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Last().Close();
                // Started before the click because PerformClick does not return until the message
                // box is closed; the tick runs on the messages that the box pumps.
                closeMessage.Start();
                ((Button)pinForm.Controls["btnExportKeyStore"]).PerformClick();
            }

            // The export is refused, so nothing is written at the chosen path.
            Assert.False(File.Exists(keyStore));
        }
    }
}
