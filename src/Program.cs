/*
 * Starts the certificate installer window, or, given the -csplist argument, runs certutil instead
 * and prints the key storage providers it reports as "type;name" lines on the console. The console
 * path returns before any visual-style setup, so no form is created.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Collections;


namespace BrisaVan
{
    class Program
    {
        /* ----------- Program's main ------------- */
        [STAThread]
        static void Main(string[] args)
        {
            // Only the first argument is checked, and it must equal -csplist exactly, including
            // case.
            if (args.Length > 0 && args[0] == "-csplist")
            {
                certUtil();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CertificateInstallerGUI certInstallerGUI = new CertificateInstallerGUI();
            Application.Run(certInstallerGUI);
        }

        public static void certUtil()
        {
            ProcessStartInfo pStartInfo = new ProcessStartInfo("cmd", "/C certutil -csplist");
            pStartInfo.RedirectStandardOutput = true;
            pStartInfo.UseShellExecute = false;
            pStartInfo.CreateNoWindow = true;
            Process csplist = new Process();
            csplist.StartInfo = pStartInfo;


            csplist.Start();
            // Output is read to the end before Close, so the parser receives the whole listing in
            // one string.
            string result = csplist.StandardOutput.ReadToEnd();
            csplist.Close();

            ArrayList cspList = StringCSPProp.ListRSASystemCSP(result);

            foreach (StringCSPProp csp in cspList)
            {
                Console.WriteLine(csp.providerType + ";" + csp.providerName);
            }
        }
    }

    class StringCSPProp
    {
        private static readonly string PROVIDER_NAME_KEYWORD = "Provider Name:";
        private static readonly string PROVIDER_TYPE_KEYWORD = "Provider Type:";

        public string providerName;
        public string providerType;

        /// <summary>
        /// Walks the text line by line, starting a new entry at each "Provider Name:" line and
        /// completing it at the following "Provider Type:" line; for example "Provider Name: Sample
        /// KSP" yields the name "Sample KSP". Only entries whose type text contains "Key Storage
        /// Provider" are added, in the order certutil printed them.
        /// </summary>
        public static ArrayList ListRSASystemCSP(string cspData)
        {
            ArrayList result = new ArrayList();

            StringReader reader = new StringReader(cspData);
            StringCSPProp currentCSP = null;
            while (true)
            {
                string currentLine = reader.ReadLine();
                if (currentLine == null)
                {
                    break;
                }

                if (currentLine.Contains(PROVIDER_NAME_KEYWORD) == true)
                {
                    currentCSP = new StringCSPProp();
                    currentCSP.providerName = currentLine.Replace(PROVIDER_NAME_KEYWORD, "").Trim();
                }
                else if (currentLine.Contains(PROVIDER_TYPE_KEYWORD) == true)
                {
                    currentCSP.providerType = currentLine.Replace(PROVIDER_TYPE_KEYWORD, "").Trim();

                    // The name line comes before its type line, so the entry is kept once its
                    // type is known.
                    if (currentCSP.providerType.Contains("Key Storage Provider"))
                    {
                        result.Add(currentCSP);
                    }
                }
            }

            return result;
        }
    }
}
