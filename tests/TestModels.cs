using System;
using System.IO;
using PimsGOxlp;

namespace PimsGOManagedLibrary.Tests
{
    // The example models, found by walking up from the test assembly to the checkout.
    internal static class TestModels
    {
        public static string Example(string file)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "example", file)))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(dir, "example", file);
        }

        public static IXLPMgr Read(string path)
        {
            var mgr = new XLPMgr();
            new XMPSManager { XLPDataMgr = mgr, MPSFileSpec = path }.ReadMPSFile();
            return mgr;
        }

        public static IXLPMgr Haverly() { return Read(Example("HAVERLYGO001.mps")); }
    }
}
