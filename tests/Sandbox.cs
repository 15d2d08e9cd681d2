using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BrisaVan.Tests
{
    /// <summary>
    /// Mono keeps certificate stores and key pairs under $XDG_CONFIG_HOME/.mono: every test class
    /// derives from this one, so that folder is a throwaway one before any store is opened.
    /// </summary>
    public abstract class Sandbox
    {
        protected static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        protected static readonly string Home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        static Sandbox()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        }

        /// <summary>Runs a tool in Home, with the throwaway stores, and checks that it succeeds.</summary>
        protected static void Run(string fileName, string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, WorkingDirectory = Home };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, fileName + " " + arguments);
            }
        }
    }
}
