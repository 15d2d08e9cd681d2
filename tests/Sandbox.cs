using System;
using System.IO;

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
    }
}
