using System;
using System.Diagnostics;
using Xunit;

namespace Valrinor.Tests.Admin
{
    /// <summary>Starts Xvfb on a free display for the WinForms tests when DISPLAY is not set. WinForms keeps its X
    /// connection for the life of the test process, so the server is started once and a shell ends it when that
    /// process is gone.</summary>
    public class XvfbFixture
    {
        static Process xvfb;

        public XvfbFixture()
        {
            lock (typeof(XvfbFixture))
            {
                if (xvfb != null || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                    return;
                string komut = "Xvfb -displayfd 1 -nolisten tcp -screen 0 1024x768x24 2>/dev/null & while kill -0 "
                    + Process.GetCurrentProcess().Id + " 2>/dev/null; do sleep 1; done; kill $!";
                xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"" + komut + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine().Trim());
            }
        }
    }

    [CollectionDefinition("Admin")]
    public class AdminCollection : ICollectionFixture<XvfbFixture> { }
}
