/*
 * Holds one certificate loaded from a file and tries to pair it with a private key stored
 * elsewhere in the current user's certificate stores. Each lookup compares the base64 SHA-256 hash
 * of the raw public-key bytes, and only considers certificates whose dates are valid now. The GUI
 * first constructs the object, which borrows a key from the REQUEST store. If that fails, it calls
 * findCertPrivateKey to search the Personal store. It then calls installPersonalCertificate, which
 * adds the certificate to Personal and deletes the matching request entries, and may later call
 * exportP12. Every method except exportP12 catches its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;

using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509.Extension;

namespace BrisaVan
{
    public class CertManagement
    {
        /// <summary>
        /// Stays null if reading the certificate file throws; the GUI treats null as a load
        /// failure.
        /// </summary>
        public X509Certificate2 myCertificate = null;
        /// <summary>
        /// Set only by findCertPrivateKey, when the Personal store already holds a certificate with
        /// the same public key and the same serial number.
        /// </summary>
        public bool similarCertificate = false; //Cert already got in the system
        /// <summary>
        /// Load certificate from file constructor, Will get key from request when exist.
        /// </summary>
        /// <param name="certPath"></param>
        public CertManagement(string certPath)
        {
            try
            {
                SHA256 sha256 = System.Security.Cryptography.SHA256.Create();
                // The file is opened with an empty password and as Exportable, so a key attached
                // to it can be exported later.
                myCertificate = new X509Certificate2(certPath, "", X509KeyStorageFlags.Exportable);
                 
                // This public-key fingerprint is the only link between the issued certificate and
                // the self-signed request entry, because their subjects, issuers and serials
                // differ.
                string sha256PublicKey = Convert.ToBase64String(sha256.ComputeHash(myCertificate.PublicKey.EncodedKeyValue.RawData));

                X509Store store = new X509Store("REQUEST", StoreLocation.CurrentUser);
                store.Open(OpenFlags.MaxAllowed);
                // With validOnly false, FindByTimeValid filters only on dates, so a request entry
                // older than its one-year validity is no longer matched.
                X509Certificate2Collection requestsColl = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
                store.Close();
                Console.WriteLine("Total " + requestsColl.Count + " requests found.");
                foreach (X509Certificate2 cert in requestsColl)
                {
                    if (sha256PublicKey.Equals(Convert.ToBase64String(sha256.ComputeHash(cert.PublicKey.EncodedKeyValue.RawData))))
                    {
                        // Copies the request key onto the loaded certificate; if several entries
                        // match, the last one in the collection wins.
                        myCertificate.PrivateKey = cert.PrivateKey;
                        Console.WriteLine("Set certificate private key complete");
                    }
                }
            }
            catch (Exception error)
            {
                // The constructor never throws; on failure myCertificate is either null or a
                // certificate without a private key.
                Console.WriteLine(error.ToString());
            }
        }

        /// <summary>
        /// Remove certificate from the request store.
        /// </summary>
        public void removeCertificateRequest()
        {
            try
            {
                SHA256 sha256 = System.Security.Cryptography.SHA256.Create();
                // If myCertificate is null, the resulting exception is swallowed and nothing is
                // removed.
                string sha256PublicKey = Convert.ToBase64String(sha256.ComputeHash(myCertificate.PublicKey.EncodedKeyValue.RawData));

                X509Store store = new X509Store("REQUEST", StoreLocation.CurrentUser);
                store.Open(OpenFlags.MaxAllowed);
                X509Certificate2Collection requestsColl = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
                Console.WriteLine("Total " + requestsColl.Count + " requests found.");
                foreach (X509Certificate2 cert in requestsColl)
                {
                    if (sha256PublicKey.Equals(Convert.ToBase64String(sha256.ComputeHash(cert.PublicKey.EncodedKeyValue.RawData))))
                    {
                        // Every time-valid request entry with the same public key is removed,
                        // which covers duplicate requests made with the same key.
                        store.Remove(cert);
                    }
                }
                store.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Install loaded certificate into Current User - Personal store.
        /// </summary>
        /// <returns>true if success</returns>
        public bool installPersonalCertificate()
        {
            try
            {
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                // Add runs before the request cleanup, so request entries are removed only after
                // the certificate reached the Personal store.
                store.Add(myCertificate);
                store.Close();
                // removeCertificateRequest swallows its own errors, so cleanup failures never
                // change the true result.
                removeCertificateRequest();
                return true;
            }
            catch (Exception)
            {
                // Any failure while opening or adding to the store is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Find user private key and apply to C Sharp certificate object
        /// </summary>
        public void findCertPrivateKey()
        {
            try
            {
                SHA256 sha256 = System.Security.Cryptography.SHA256.Create();
                string sha256PublicKey = Convert.ToBase64String(sha256.ComputeHash(myCertificate.PublicKey.EncodedKeyValue.RawData));

                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.MaxAllowed);
                // Searches the Personal store rather than REQUEST, for a certificate installed
                // earlier with this key.
                X509Certificate2Collection certColl = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
                store.Close();
                Console.WriteLine("Total " + certColl.Count + " requests found.");
                foreach (X509Certificate2 cert in certColl)
                {
                    if (sha256PublicKey.Equals(Convert.ToBase64String(sha256.ComputeHash(cert.PublicKey.EncodedKeyValue.RawData))))
                    {
                        // Public-key matches without a private key are ignored.
                        if (cert.HasPrivateKey)
                        {
                            // A matching serial means the same certificate is already installed,
                            // so the stored object, which carries its key, replaces the loaded
                            // one; otherwise only its key is borrowed.
                            if (cert.SerialNumber.Equals(myCertificate.SerialNumber))
                            {
                                myCertificate = cert;
                                similarCertificate = true;
                            }
                            else
                            {
                                myCertificate.PrivateKey = cert.PrivateKey;
                            }
                            Console.WriteLine("Set certificate private key complete");
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error.ToString());
            }
        }

        /// <summary>
        /// Setup P12 password and wrap main CA to key store
        /// </summary>
        /// <param name="password"></param>
        public byte[] exportP12(string password)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.MaxAllowed);
            // validOnly true returns only certificates that also pass chain validation, so an
            // untrusted certificate yields null here.
            X509Certificate2Collection certColl = store.Certificates.Find(X509FindType.FindBySerialNumber, myCertificate.SerialNumber, true);
            store.Close();
            if (certColl.Count == 0)
                return null;

            // The loop body always returns, so only the first match is exported.
            foreach (X509Certificate2 cert in certColl)
            {
                //BouncyCastle
                //Request the chain of the certificate
                X509Chain x509Chain = new X509Chain();
                // Build's result is not checked; whatever chain elements were built, starting with
                // the leaf, go into the key store.
                x509Chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                x509Chain.Build(cert);

                // The array is sized from the chain so that each element fills exactly one slot in
                // chain order.
                Org.BouncyCastle.Pkcs.X509CertificateEntry[] chainEntry = new Org.BouncyCastle.Pkcs.X509CertificateEntry[x509Chain.ChainElements.Count];
                Console.WriteLine("Chain element = " + x509Chain.ChainElements.Count);
                int chainCount = 0;
                foreach (X509ChainElement x509ChainElement in x509Chain.ChainElements)
                {
                    Org.BouncyCastle.Pkcs.X509CertificateEntry cert509 = new Org.BouncyCastle.Pkcs.X509CertificateEntry(Org.BouncyCastle.Security.DotNetUtilities.FromX509Certificate(x509ChainElement.Certificate));
                    chainEntry[chainCount] = cert509;
                    chainCount++;
                }

                MemoryStream outputStream = new MemoryStream();
                //Create key store
                var p12Store = new Org.BouncyCastle.Pkcs.Pkcs12Store();
                //Create secure random generator
                var randomGen = new Org.BouncyCastle.Crypto.Prng.CryptoApiRandomGenerator();
                var random = new Org.BouncyCastle.Security.SecureRandom(randomGen);

                //Create certificate entry
                p12Store.SetKeyEntry(cert.GetNameInfo(X509NameType.SimpleName, false), new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(Org.BouncyCastle.Security.DotNetUtilities.GetKeyPair(cert.PrivateKey).Private), chainEntry);

                //Save encrypted key store to the output stream
                p12Store.Save(outputStream, password.ToCharArray(), random);

                // Returns the encrypted PKCS#12 bytes; callers get null when no certificate
                // matched the serial number.
                return outputStream.ToArray();
            }
            return null;
        }
    }
}
