using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// The app started on the phone (stubs/Phone) as Android starts it, each run in a process and data
    /// folder of its own, driven by a piped script.
    /// </summary>
    public class PhoneTests : IDisposable
    {
        const string TwoDevices = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ListOfDevices>
  <DeviceList><BluetoothName>QuickLink S2</BluetoothName><DeviceName>Boat charger</DeviceName><NAME>9F2EFFFF00871802</NAME><DeviceID>536</DeviceID></DeviceList>
  <DeviceList><BluetoothName>QuickLink EM</BluetoothName><DeviceName>House bank</DeviceName><NAME>EF09FCFF0087240A</NAME><DeviceID>2596</DeviceID></DeviceList>
</ListOfDevices>";

        readonly string data = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));

        string History => Path.Combine(data, "history");

        public void Dispose() => Directory.Delete(data, true);

        /// <summary>Runs the built phone with this script and the test's data folder; returns what it printed.</summary>
        string RunPhone(string history, params string[] script)
        {
            Directory.CreateDirectory(data);
            if (history != null)
                File.WriteAllText(History, history);
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            string configuration = dir.Parent.Name, root = dir.FullName;
            while (!File.Exists(Path.Combine(root, "DashboardMobile.sln")))
                root = Path.GetDirectoryName(root);
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (string arg in new[] { Path.Combine(root, "stubs", "Phone", "bin", configuration, "net10.0", "Phone.dll"), "--data", data })
                start.ArgumentList.Add(arg);
            using (var phone = Process.Start(start))
            {
                phone.StandardInput.Write(string.Join("\n", script.Append("quit")) + "\n");
                phone.StandardInput.Close();
                var output = phone.StandardOutput.ReadToEndAsync();
                Assert.True(phone.WaitForExit(60000), "the phone did not quit");
                return output.Result;
            }
        }

        /// <summary>The screen the last `show` printed.</summary>
        static string LastShown(string output) => output.Substring(output.LastIndexOf("> show"));

        [Fact]
        public void AppOpensOnDeviceList()
        {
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
