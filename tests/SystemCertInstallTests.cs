/*
 * Checks that SystemCertInstall places root and intermediate certificates into the current user's
 * Root and intermediate CA stores. Holds loads a certificate file from src/Properties and looks it
 * up in a store by thumbprint. The production install runs first, and its absence of the test root
 * is checked before the test install adds the test pair.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace BrisaVan.Tests
{
    public class SystemCertInstallTests : Sandbox
    {
        private static bool Holds(StoreName storeName, string certificateFile)
        {
            X509Store store = new X509Store(storeName, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2 certificate = new X509Certificate2(Path.Combine(Repo, "src", "Properties", certificateFile));
            // The count must be exactly one, so a duplicate entry fails too; false means the
            // lookup does not require a valid chain.
            return store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false).Count == 1;
        }

        [Fact]
        public void InstallPutsRootInRootStoreAndIntermediateInCAStore()
        {
            Assert.True(SystemCertInstall.InstallProductionCert());
            Assert.True(Holds(StoreName.Root, "NRCA_ROOT.cer"));
            Assert.True(Holds(StoreName.CertificateAuthority, "SOLRIVIK_CA_INTERMEDIATE.cer"));
            // Checked before InstallTestCert, since stores under Home persist for the whole test
            // run.
            Assert.False(Holds(StoreName.Root, "NRCA_ROOT_TEST.cer"));

            Assert.True(SystemCertInstall.InstallTestCert());
            Assert.True(Holds(StoreName.Root, "NRCA_ROOT_TEST.cer"));
            Assert.True(Holds(StoreName.CertificateAuthority, "SOLRIVIK_CA_INTERMEDIATE_TEST.cer"));
        }
    }
}
