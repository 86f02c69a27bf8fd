using System;

namespace PimsGOManagedLibrary
{
    // static
    public static class OSType
    {
        /// <summary>
        /// Evaluated once when the class is first used, so later reads don't query the OS version
        /// again.
        /// </summary>
        public static readonly bool IsVista = IsWindowVista();

        public static bool IsWindowVista()
        {
            OperatingSystem os = Environment.OSVersion;
            // Minor version is ignored, so any NT release reporting major version 6 yields true.
            if (os.Platform == PlatformID.Win32NT &&
                os.Version.Major == 6)
            {
                return true;
            }

            return false;
        }
    }
}
