/*
 * Checks what loading the program shows. With no settings installed, the login window opens. With
 * a sample installed, the home window shows the user's GSTIN, mobile, interval, port and software
 * type, and marks the version as expired in red.
 */
using System;
using System.Drawing;
using sync.HOME;
using sync.LOGIN;
using Xunit;

namespace tests
{
    /// <summary>
    /// Shares the "program" collection with the other test classes, so none of their tests run in
    /// parallel over the program's static state.
    /// </summary>
    [Collection("program")]
    public class StartTests : IDisposable
    {
        public void Dispose()
        {
            Installation.Close();
        }

        [Fact]
        public void WithoutSettingsTheLoginWindowOpens()
        {
            Installation.Install(null);
            Installation.Start();
            Assert.NotNull(Installation.Open<login>());
        }

        [Fact]
        public void SettingsAreShownAndTheExpiryCheckHolds()
        {
            Installation.Install("empire-trading-access");
            home window = Installation.Start();
            Assert.Equal("GSTIN :24ABCDE1234F1Z5", Installation.Text(window, "lbl_gstin"));
            Assert.Equal("MOBILE :9876500001", Installation.Text(window, "lbl_mobile"));
            Assert.Equal("INTERVAL :0 MIN.", Installation.Text(window, "lbl_interval"));
            Assert.EndsWith(":8080", Installation.Text(window, "btn_LocalIp"));
            Assert.Equal("EMPIRE TRADING", Installation.Text(window, "lbl_softwaresType"));
            Assert.Equal("Your Version Is expired", home.persentProgress.Text);
            Assert.Equal(Color.Red, home.persentProgress.ForeColor);
        }
    }
}
