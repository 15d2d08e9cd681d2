/*
 * Checks how certificate service provider listings become type and name pairs. The first test puts
 * the repository's stubs folder first on PATH and names a listing file in CSPLIST. It captures
 * what Program.certUtil prints, restoring PATH and the console afterwards. The second test hands a
 * listing string straight to StringCSPProp.ListRSASystemCSP.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace BrisaVan.Tests
{
    public class CertUtilTests : Sandbox
    {
        [Fact]
        public void CertUtilPrintsTypeAndNameOfEachKeyStorageProvider()
        {
            string listing = Path.Combine(Home, "csplist.txt");
            File.WriteAllLines(listing, new[]
            {
                "Provider Name: Microsoft Base Cryptographic Provider v1.0",
                "Provider Type: 1 - PROV_RSA_FULL",
                "Provider Name: Microsoft Software Key Storage Provider",
                "Provider Type: Key Storage Provider",
                "CertUtil: -csplist command completed successfully."
            });
            string path = Environment.GetEnvironmentVariable("PATH");
            // The console writer and PATH are saved so the finally block can restore them even
            // when certUtil throws.
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Environment.SetEnvironmentVariable("PATH", Path.Combine(Repo, "stubs") + Path.PathSeparator + path);
                Environment.SetEnvironmentVariable("CSPLIST", listing);
                Console.SetOut(output);
                Program.certUtil();
            }
            finally
            {
                Console.SetOut(stdout);
                Environment.SetEnvironmentVariable("PATH", path);
            }

            // Of the two providers, only the one typed Key Storage Provider is printed, as type
            // then name joined by a semicolon; the completion line yields nothing.
            Assert.Equal("Key Storage Provider;Microsoft Software Key Storage Provider" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void ListRSASystemCSPLeavesOutProviderWithoutTypeLine()
        {
            // The first name is followed by another name instead of a type line, so only the
            // second name gets a type.
            string listing = "Provider Name: Microsoft Software Key Storage Provider\n"
                + "Provider Name: Microsoft Platform Crypto Provider\n"
                + "Provider Type: Key Storage Provider\n";

            StringCSPProp[] csps = StringCSPProp.ListRSASystemCSP(listing).Cast<StringCSPProp>().ToArray();

            Assert.Equal(new[] { "Microsoft Platform Crypto Provider" }, csps.Select(csp => csp.providerName));
        }
    }
}
