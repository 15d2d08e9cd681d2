/*
 * Installs a pair of CA certificates embedded in the assembly into the current user's certificate
 * stores: a root into the trusted root store and an intermediate into the intermediate CA store.
 * Two public entry points pick the production or the test pair of resource names and share one
 * install routine, which reports the outcome as a bool.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace BrisaVan
{
    class SystemCertInstall
    {

        private static readonly string ROOT_CERTIFICATE = "BrisaVan.Properties.NRCA_ROOT.cer";
        private static readonly string SOLRIVIK_CERTIFICATE = "BrisaVan.Properties.SOLRIVIK_CA_INTERMEDIATE.cer";
        private static readonly string TEST_ROOT_CERTIFICATE = "BrisaVan.Properties.NRCA_ROOT_TEST.cer";
        private static readonly string TEST_SOLRIVIK_CERTIFICATE = "BrisaVan.Properties.SOLRIVIK_CA_INTERMEDIATE_TEST.cer";

        public static bool InstallProductionCert()
        {
            return InstallSystemCert(ROOT_CERTIFICATE, SOLRIVIK_CERTIFICATE);
        }

        public static bool InstallTestCert()
        {
            return InstallSystemCert(TEST_ROOT_CERTIFICATE, TEST_SOLRIVIK_CERTIFICATE);
        }

        private static bool InstallSystemCert(string rootKey, string intermediateKey)
        {
            // success becomes true only after both stores have been written; any exception jumps
            // to the empty catch and returns false, and a root added before the failure stays
            // installed.
            bool success = false;
            try
            {
                Console.WriteLine(" SOLRIVIK CERTIFICATE AUTHORITY ");
                // Install Thailand National Root Certificate Authority (NRCA) Certificate.
                Console.WriteLine(" >> BEGIN INSTALL THAILAND NATIONAL ROOT CERTIFICATE AUTHROTITY'S CERTIFICATE TO TRUSTED ROOT CERTIFICATE STORE");
                X509Store trustedRootCerStore = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                var rootCert = new X509Certificate2(GetEmbeddedResourceContent(rootKey));
                // Adding to the current user's Root store can make Windows show a confirmation
                // prompt; declining it throws, which ends the install before the intermediate
                // step.
                trustedRootCerStore.Open(OpenFlags.ReadWrite);
                trustedRootCerStore.Add(rootCert);
                trustedRootCerStore.Close();
                Console.WriteLine(" >> DONE INSTALL THAILAND NATIONAL ROOT CERTIFICATE AUTHROTITY'S CERTIFICATE TO TRUSTED ROOT CERTIFICATE STORE");

                // Install Intermediate Certificate Authority Certificate.
                Console.WriteLine(" >> BEGIN INSTALL SOLRIVIK CERTIFICATE AUTHORITY'S CERTIFICATE TO CA STORE");
                X509Store intermediateCerStore = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
                X509Certificate2 intmCert = new X509Certificate2(GetEmbeddedResourceContent(intermediateKey));
                intermediateCerStore.Open(OpenFlags.ReadWrite);
                intermediateCerStore.Add(intmCert);
                intermediateCerStore.Close();
                Console.WriteLine(" >> DONE INSTALL SOLRIVIK CERTIFICATE AUTHORITY'S CERTIFICATE TO CA STORE");
                success = true;
            }
            catch (Exception)
            {

            }
            return success;
        }

        public static byte[] GetEmbeddedResourceContent(string resourceName)
        {
            var assemb = Assembly.GetExecutingAssembly();
            Stream resourceStream = assemb.GetManifestResourceStream(resourceName);

            // A resource name that is not in the assembly makes GetManifestResourceStream return
            // null, and the StreamReader constructor then throws.
            StreamReader reader = new StreamReader(resourceStream);
            string text = reader.ReadToEnd();


            reader.Dispose();
            resourceStream.Dispose();
            // The resource is read as text and re-encoded as ASCII, so the bytes match the
            // embedded file only when it is ASCII text such as a Base64 certificate; any other
            // character becomes '?'.
            return Encoding.ASCII.GetBytes(text);
        }
    }
}
