/*
 * Generates a certificate request through CSRGenerator and checks its PEM framing, its signature
 * and a subject that carries today's date. It then checks that the current user's REQUEST store
 * holds a certificate whose public key equals the request's.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Xunit;

namespace BrisaVan.Tests
{
    public class CSRGeneratorTests : Sandbox
    {
        [Fact]
        public void GenerateCSRReturnsSignedPemRequestAndKeepsItsKeyInRequestStore()
        {
            string csr = new CSRGenerator().generateCSR("ANY CSP");

            // Splitting on '\n' assumes exactly header, one unwrapped base64 line and footer; a
            // wrapped body would put base64 at index 2.
            string[] lines = csr.Split('\n');
            Assert.Equal(new[] { "-----BEGIN NEW CERTIFICATE REQUEST-----", "-----END NEW CERTIFICATE REQUEST-----" }, new[] { lines[0], lines[2] });
            Pkcs10CertificationRequest request = new Pkcs10CertificationRequest(Convert.FromBase64String(lines[1]));
            Assert.True(request.Verify());
            Assert.Equal("CN=SOLRIVIK CA's CERTIFICATE REQUEST (" + DateTime.Now.ToString("yyyy MMMM dd") + ")", request.GetCertificationRequestInfo().Subject.ToString());

            X509Store store = new X509Store("REQUEST", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            // Store entries are converted to BouncyCastle certificates so their public keys
            // compare with the request's.
            Assert.Contains(store.Certificates.Cast<X509Certificate2>(), cert => DotNetUtilities.FromX509Certificate(cert).GetPublicKey().Equals(request.GetPublicKey()));
        }
    }
}
