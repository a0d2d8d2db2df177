using System;
using System.Diagnostics;
using Xunit;

namespace Valrinor.Tests.Admin
{
    /// <summary>Starts Xvfb on a free display for the WinForms tests when DISPLAY is not set.</summary>
    public class XvfbFixture : IDisposable
    {
        Process xvfb;

        public XvfbFixture()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -screen 0 1024x768x24")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            xvfb.BeginErrorReadLine();
            Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine().Trim());
        }

        public void Dispose()
        {
            if (xvfb != null && !xvfb.HasExited)
                xvfb.Kill();
        }
    }

    [CollectionDefinition("Admin")]
    public class AdminCollection : ICollectionFixture<XvfbFixture> { }
}
