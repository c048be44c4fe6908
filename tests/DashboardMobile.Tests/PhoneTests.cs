using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// The Device List as the app opens on the phone.
    /// </summary>
    public class PhoneTests : IDisposable
    {
        /// <summary>
        /// Boat charger is listed first, so it is the row the Delete tap in the tests below acts
        /// on.
        /// </summary>
        const string TwoDevices = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ListOfDevices>
  <DeviceList><BluetoothName>QuickLink S2</BluetoothName><DeviceName>Boat charger</DeviceName><NAME>9F2EFFFF00871802</NAME><DeviceID>536</DeviceID></DeviceList>
  <DeviceList><BluetoothName>QuickLink EM</BluetoothName><DeviceName>House bank</DeviceName><NAME>EF09FCFF0087240A</NAME><DeviceID>2596</DeviceID></DeviceList>
</ListOfDevices>";

        readonly Phone phone = new Phone();

        public void Dispose() => phone.Dispose();

        /// <summary>
        /// No dongles in range: these tests never connect.
        /// </summary>
        string RunPhone(string history, params string[] script) => phone.Run(history, new string[0], script);

        string History => phone.History;

        static string LastShown(string output) => Phone.LastShown(output);

        [Fact]
        public void AppOpensOnDeviceList()
        {
            // With a null history nothing is written, and the new data folder has no history file.
            string screen = LastShown(RunPhone(null, "show"));
            Assert.Contains("Page: MainPage", screen);
            Assert.Contains("Device List", screen);
            Assert.Contains("Button: Add Device", screen);
        }

        [Fact]
        public void SavedDevicesAreListedWithNameTypeAndDongle()
        {
            string screen = LastShown(RunPhone(TwoDevices, "show"));
            Assert.Contains("row: Image: Soltatec2Icon | Battery Charger | Boat charger | Via QuickLink S2", screen);
            Assert.Contains("row: Image: ExpertModularIcon | Battery Monitor | House bank | Via QuickLink EM", screen);
        }

        [Fact]
        public void HistoryThatIsNotXmlBecomesAnEmptyList()
        {
            // Text that is not XML: the app shows an empty list and rewrites the file as an empty
            // ListOfDevices, which XDocument.Load reads below.
            string screen = LastShown(RunPhone("not a device list", "show"));
            Assert.Contains("Device List", screen);
            Assert.DoesNotContain("row:", screen);
            Assert.Empty(XDocument.Load(History).Root.Elements("DeviceList"));
        }

        [Fact]
        public void SwipeDeleteThenRemoveDropsTheDeviceFromListAndFile()
        {
            string output = RunPhone(TwoDevices, "tap Delete", "wait Remove device : Boat charger?", "tap Remove", "show");
            Assert.DoesNotContain("Boat charger", LastShown(output));
            Assert.Contains("House bank", LastShown(output));
            // The file keeps only the remaining dongle, so the removal is saved, not only drawn.
            Assert.Equal(new[] { "QuickLink EM" }, XDocument.Load(History).Descendants("BluetoothName").Select(e => e.Value));
        }

        [Fact]
        public void SwipeDeleteThenCancelKeepsTheDevice()
        {
            string output = RunPhone(TwoDevices, "tap Delete", "wait Remove device : Boat charger?", "tap Cancel", "show");
            Assert.Contains("Boat charger", LastShown(output));
            Assert.DoesNotContain("Alert:", LastShown(output));
            Assert.Equal(2, XDocument.Load(History).Descendants("DeviceList").Count());
        }
    }
}
