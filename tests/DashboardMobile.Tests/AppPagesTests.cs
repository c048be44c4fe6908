using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// The pages every family's Settings opens: Device Name and About (with Privacy Policy, Terms of Use and
    /// the website).
    /// </summary>
    public class AppPagesTests : IDisposable
    {
        readonly Phone phone = new Phone();

        public void Dispose() => phone.Dispose();

        [Fact]
        public void RenameShowsTheNewNameOnDeviceListAndInTheHistory()
        {
            // Change confirms the rename. The test then waits up to 20 s for Settings to come
            // back, and two back arrows lead to the Device List.
            string output = phone.Run(SoltatecSettingsTests.Chargers, new[] { Phone.DeviceFile("SoltatecDC") },
                SoltatecSettingsTests.OpenSettings("Van charger").Concat(new[]
                {
                    "tap Device Name", "wait DeviceNameBox", "type DeviceNameBox Camper DC", "wait Confirm Change", "tap Change",
                    "wait About This App 20", "tap arrow_left_icon.png", "tap arrow_left_icon.png", "wait Device List", "show",
                }).ToArray());
            Assert.Contains("| Battery Charger | Camper DC | Via QuickLink DC", Phone.LastShown(output));
            // The new name must also reach the saved history file, not just the list on screen.
            Assert.Contains("Camper DC", XDocument.Load(phone.History).Descendants("DeviceName").Select(e => e.Value));
        }

        [Fact]
        public void ATapOnAnotherDeviceWhileConnectingLeavesTheRenameWithTheConnectedOne()
        {
            // Only the SoltatecDC dongle is in range. So a tap on Boat charger while Van charger
            // connects must not move the rename: Van charger becomes Camper DC and Boat charger
            // keeps its name.
            string output = phone.Run(SoltatecSettingsTests.Chargers, new[] { Phone.DeviceFile("SoltatecDC") }, new[]
            {
                "tap Van charger", "tap I understand", "tap Boat charger", "wait Operating Mode 30", "tap settings_icon.png", "wait About This App",
                "tap Device Name", "wait DeviceNameBox", "type DeviceNameBox Camper DC", "wait Confirm Change", "tap Change",
                "wait About This App 20", "tap arrow_left_icon.png", "tap arrow_left_icon.png", "wait Device List", "show",
            });
            Assert.Contains("| Battery Charger | Camper DC | Via QuickLink DC", Phone.LastShown(output));
            Assert.Contains("| Battery Charger | Boat charger | Via QuickLink S2", Phone.LastShown(output));
        }

        [Fact]
        public void AboutShowsTheVersionItsDocumentsAndOpensTheWebsite()
        {
            string manifest = Path.Combine(Phone.Root, "DashboardMobileDroid", "Properties", "AndroidManifest.xml");
            // The expected version comes from the manifest's android:versionName, so the test
            // keeps passing when the version changes.
            string version = XDocument.Load(manifest).Root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android")).Value;
            string output = phone.Run(SoltatecSettingsTests.Chargers, new[] { Phone.DeviceFile("Soltatec2") },
                SoltatecSettingsTests.OpenSettings("Boat charger").Concat(new[]
                {
                    "tap About This App", "wait App version", "show", "tap Privacy Policy", "wait Web:", "show",
                    "tap arrow_left_icon.png", "tap Terms of Use", "wait Web:", "show", "tap arrow_left_icon.png",
                    "tap www.northwind-instruments.example",
                }).ToArray());
            // One entry for each show, in order: About, then Privacy Policy, then Terms of Use.
            string[] shown = Phone.Shown(output);
            Assert.Contains("App version\n" + version + "\n", shown[0]);
            Assert.Contains("Page: PolicyScreen", shown[1]);
            Assert.Contains("Web: Privacy Policy", shown[1]);
            Assert.Contains("Page: TermsOfUseScreen", shown[2]);
            Assert.Contains("Web: Terms of Use", shown[2]);
            // The website is not opened as a page. The tap only leaves an Opened line in the
            // output.
            Assert.Contains("Opened: https://www.northwind-instruments.example/", output);
        }
    }
}
