/*
 * Creates a new 2048-bit RSA key pair in a randomly named CryptoAPI key container, builds a
 * SHA-256 signed PKCS#10 request for a subject that carries today's date, and returns it
 * base64-encoded between BEGIN and END NEW CERTIFICATE REQUEST lines. Before returning, it also
 * signs a one-year self-signed certificate with the same key, wraps the key and certificate in a
 * PKCS#12 blob, and imports it into the current user's "REQUEST" store. CertManagement later
 * searches that store by public-key hash to find the private key for the issued certificate.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;

namespace BrisaVan
{
    class CSRGenerator
    {

        /// <summary>
        /// Generate CSR file base on Bouncy castle
        /// </summary>
        /// <returns>CSR in base64 text</returns>
        public string generateCSR(string cspName)
        {
            CryptoApiRandomGenerator randomGen = new CryptoApiRandomGenerator();
            // A single SecureRandom fed by the CryptoAPI generator is shared by the container
            // name, the serial number, certificate signing and the PKCS#12 save.
            SecureRandom random = new SecureRandom(randomGen);

            //Request certificate subject
            string requestText = "CN=SOLRIVIK CA's CERTIFICATE REQUEST (" + DateTime.Now.ToString("yyyy MMMM dd") + ")";
            // The date is formatted with the current culture, so the month name depends on locale;
            // this same name is reused below as both issuer and subject of the self-signed
            // certificate.
            X509Name certificateSubject = new X509Name(requestText);

            //Request CSP container name
            string containerName = "SOLRIVIK-" + BigIntegers.CreateRandomInRange(Org.BouncyCastle.Math.BigInteger.One, Org.BouncyCastle.Math.BigInteger.ValueOf(long.MaxValue), random);

            //Request key pair to CSP
            CspParameters cspParams = new CspParameters();
            // The name is the prefix plus a random integer in 1..long.MaxValue, so each call asks
            // the CSP for a new container instead of reopening an existing key.
            cspParams.KeyContainerName = containerName;

            // Passing the CspParameters creates the 2048-bit key inside that named container.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048, cspParams);
            // The CSP key is converted to a BouncyCastle pair so the same key can sign both the
            // request and the certificate.
            AsymmetricCipherKeyPair keyPair = Org.BouncyCastle.Security.DotNetUtilities.GetKeyPair(rsa);

            //Hash with SHA-256 and generate Certificate Signing Request
            Pkcs10CertificationRequest requestCSR = new Pkcs10CertificationRequest("SHA256WITHRSA", certificateSubject, keyPair.Public, null, keyPair.Private);


            //Bind CSR object to output
            string csr = Convert.ToBase64String(requestCSR.GetEncoded());

            //X509 Certificate that will be storage in PKCS12 container
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            // The serial number is drawn from the same 1..long.MaxValue range as the container
            // suffix.
            Org.BouncyCastle.Math.BigInteger SerialNumber = BigIntegers.CreateRandomInRange(Org.BouncyCastle.Math.BigInteger.One, Org.BouncyCastle.Math.BigInteger.ValueOf(long.MaxValue), random);
            generator.SetSerialNumber(SerialNumber);
            generator.SetSignatureAlgorithm("SHA256WITHRSA");
            generator.SetPublicKey(keyPair.Public);
            generator.SetIssuerDN(certificateSubject);
            generator.SetSubjectDN(certificateSubject);
            // One captured time is used for both bounds, so validity runs exactly one calendar
            // year, stored as UTC.
            DateTime now = DateTime.Now;
            generator.SetNotBefore(now.ToUniversalTime());
            generator.SetNotAfter(now.AddYears(1).ToUniversalTime());
            //All set!
            Org.BouncyCastle.X509.X509Certificate certificateTemp = generator.Generate(keyPair.Private, random);

            //PKCS12 container backup
            Pkcs12Store storeTemp = new Pkcs12Store();
            MemoryStream outputStream = new MemoryStream();
            // The same password protects the PKCS#12 blob and is needed to reopen it in the
            // X509Certificate2 import below.
            string password = "<temporary-p12-password>";
            storeTemp.SetKeyEntry("SOLRIVIK CSR", new AsymmetricKeyEntry(keyPair.Private), new Org.BouncyCastle.Pkcs.X509CertificateEntry[] { new Org.BouncyCastle.Pkcs.X509CertificateEntry(certificateTemp) });
            storeTemp.Save(outputStream, password.ToCharArray(), random);

            // PersistKeySet keeps the imported private key after this object is gone, so the store
            // entry keeps its key, and Exportable lets CertManagement copy that key onto the
            // issued certificate later.
            X509Certificate2 backupBouncyCastle = new X509Certificate2(outputStream.ToArray(), password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.UserProtected | X509KeyStorageFlags.PersistKeySet);

            // This custom store name under CurrentUser must match the name CertManagement opens
            // when it looks for request keys.
            X509Store store = new X509Store("REQUEST", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(backupBouncyCastle);
            store.Close();

            //Format final output csr text
            string output = "-----BEGIN NEW CERTIFICATE REQUEST-----\n" + csr + "\n-----END NEW CERTIFICATE REQUEST-----";

            // The returned text is PEM-style, with one unbroken base64 line between the header and
            // footer.
            return output;
        }
    }
}
