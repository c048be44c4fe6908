using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SkiaSharp;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// Bluetooth LE and the QuickLink dongle, as a user meets them on the phone: adding a device,
    /// connecting a saved one, its dashboard and its alarms.
    /// </summary>
    public class BluetoothTests : IDisposable
    {
        /// <summary>
        /// Each saved device is found by its BluetoothName. The DeviceIDs here are the ones the
        /// tests expect back after a connect.
        /// </summary>
        const string Saved = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ListOfDevices>
  <DeviceList><BluetoothName>QuickLink S2</BluetoothName><DeviceName>Boat charger</DeviceName><NAME>021887000000FFFF</NAME><DeviceID>536</DeviceID></DeviceList>
  <DeviceList><BluetoothName>QuickLink EM</BluetoothName><DeviceName>House bank</DeviceName><NAME>0A248700FFFC09EF</NAME><DeviceID>2596</DeviceID></DeviceList>
  <DeviceList><BluetoothName>QuickLink DC</BluetoothName><DeviceName>DC charger</DeviceName><NAME>031C8700FFFEC90F</NAME><DeviceID>796</DeviceID></DeviceList>
</ListOfDevices>";

        /// <summary>The marker colour of a device with an alarm (IndicatorRedColor).</summary>
        const string Red = "#FFD32F2F";

        readonly Phone phone = new Phone();

        public void Dispose() => phone.Dispose();

        /// <summary>The phone has no pause; a wait for text that never shows is one.</summary>
        static string Pause(int seconds) => "wait (pause) " + seconds;

        /// <summary>A device file of the test's own: a stock one with these lines added (a later line wins).</summary>
        string Variant(string stock, string file, params string[] lines)
        {
            Directory.CreateDirectory(phone.Data);
            string path = Path.Combine(phone.Data, file + ".txt");
            // The added lines start on a new line, so a stock file without a final newline cannot
            // merge with the first of them.
            File.WriteAllText(path, File.ReadAllText(Phone.DeviceFile(stock)) + "\n" + string.Join("\n", lines) + "\n");
            return path;
        }

        static string[] Notifications(string output) => output.Split('\n').Where(l => l.StartsWith("Notification: ")).ToArray();

        /// <summary>The screens printed after the command that starts with this text.</summary>
        static string After(string output, string command) => output.Substring(output.IndexOf("> " + command));

        [Fact]
        public void AddDeviceScansQuickLinkDonglesAndConnectsTheChosenOne()
        {
            string[] devices =
            {
                // the averaged signal of -80 and -92 dBm (one and three bars each) shows two bars
                Variant("ExpertModular", "em", "rssi -80 -92"),
                Phone.DeviceFile("Soltatec2"),
                Variant("Soltatec2", "other", "name Other Dongle"),
                Variant("SoltatecDC", "gone", "name QuickLink Gone", "range 6"),
            };
            string output = phone.Run(null, devices, "tap Add Device", "show", "tap I understand", "wait QuickLink Gone",
                "wait QuickLink EM", "show", "tap QuickLink S2", "tap Cancel", Pause(15), "show",
                "tap QuickLink EM", "tap Connect", "wait Via QuickLink EM 20", "show");

            // After throws when the command never ran, so the test then fails with an exception
            // instead of an assertion.
            Assert.Contains("Alert: Location Permission Needed", After(output, "tap Add Device"));
            // The screen of the first scan is the last one printed before the tap on QuickLink S2.
            string scan = Phone.LastShown(output.Substring(0, output.IndexOf("> tap QuickLink S2")));
            Assert.Contains("row: QuickLink EM | Image: signal_strength_2", scan);
            Assert.Contains("row: QuickLink S2 | Image: signal_strength_4", scan);
            Assert.Contains("row: QuickLink Gone", scan);
            Assert.DoesNotContain("Other Dongle", scan);
            // Cancel goes back to scanning: the dongle out of range leaves the list, the others stay.
            Assert.Contains("Alert: Connect to Device\nQuickLink S2? [Connect] [Cancel]", output);
            string afterCancel = Phone.LastShown(output.Substring(0, output.IndexOf("> tap QuickLink EM")));
            Assert.DoesNotContain("QuickLink Gone", afterCancel);
            Assert.Contains("row: QuickLink S2", afterCancel);

            string list = Phone.LastShown(output);
            Assert.Contains("Page: MainPage", list);
            Assert.Contains("row: Image: ExpertModularIcon | Battery Monitor | Expert Modular | Via QuickLink EM", list);
            // Run got no saved list, so the added device must be the only entry.
            XElement saved = XDocument.Load(phone.History).Descendants("DeviceList").Single();
            Assert.Equal("QuickLink EM", saved.Element("BluetoothName").Value);
            Assert.Equal("Expert Modular", saved.Element("DeviceName").Value);
            // This is the ID that Saved also gives the QuickLink EM device.
            Assert.Equal("2596", saved.Element("DeviceID").Value);
        }

        [Fact]
        public void SavedDeviceConnectsOnlyToTheDongleOfExactlyItsName()
        {
            // In range: the monitor's dongle, and a charger dongle whose name only starts like the saved one.
            string[] devices = { Phone.DeviceFile("ExpertModular"), Variant("Soltatec2", "s2b", "name QuickLink S2 B") };
            // Once OK closes the alert, House bank connects through the QuickLink EM dongle, which
            // is in range.
            string output = phone.Run(Saved, devices, "tap Boat charger", "tap I understand", "wait Cannot connect 20", "show",
                "tap OK", "tap House bank", "wait Voltage 30", "show");

            // QuickLink S2 B only starts like the saved name. Connecting to it would be wrong, so
            // the alert must show.
            Assert.Contains("Alert: Cannot connect to\nQuickLink S2 [OK]", After(output, "wait Cannot connect"));
            string dashboard = Phone.LastShown(output);
            Assert.Contains("Page: ExpertModularScreen", dashboard);
            Assert.Contains("Expert Modular", dashboard);
        }

        [Fact]
        public void DashboardsShowTheLiveValuesOfEachFamily()
        {
            // Each device raises its bank 1 voltage 10 s after the app first listens.
            string[] devices =
            {
                Variant("ExpertModular", "em", "after 10 1F018 00 00 14 05 0C 10 7A 82"),
                Variant("Soltatec2", "s2", "after 10 1F018 00 00 14 05 F4 13 7A 82"),
                Variant("SoltatecDC", "dc", "after 10 1F018 00 00 78 05 08 19 7A 82"),
            };
            // The files read back below (em-1, s2-1, s2-2, dc-1) number the canvases of each shot
            // in screen order.
            string shot(string name) => "shot " + Path.Combine(phone.Data, name);
            // Each dashboard is shown once with its first value and again after its raised value
            // arrives within 20 s. Back returns to the list before the next device.
            string output = phone.Run(Saved, devices,
                "tap House bank", "tap I understand", "wait 12.80 V 30", "show", shot("em"), "wait 13.00 V 20", "show", "back",
                "tap Boat charger", "wait 12.80 V 30", "show", shot("s2"), "wait 13.00 V 20", "show", "back",
                "tap DC charger", "wait 14.40 V 30", "show", shot("dc"), "wait 14.00 V 20", "show");

            // Skip(1) drops the output before the first show. Each piece runs to the next show, so
            // it also holds the later screens.
            string[] shown = Regex.Split(output, "> show").Skip(1).ToArray();
            Assert.Equal(6, shown.Length);
            Assert.Contains("Page: ExpertModularScreen", shown[0]);
            // The trailing newline makes each value end a line, not just start a longer text.
            foreach (string value in new[] { "80%", "House", "12.80 V", "-5.00 A", "-64 W", "-40.0 Ah", "32h 0m", "25.0°C", "Start", "12.60 V" })
                Assert.Contains(value + "\n", shown[0]);
            Assert.Contains("13.00 V\n", shown[1]);
            Assert.Contains("Page: Soltatec2Screen", shown[2]);
            foreach (string value in new[] { "Main", "Bulk", "Charging", "12.80 V", "5.0 A", "25.0°C", "Start", "Absorption", "13.20 V", "2.0 A", "On" })
                Assert.Contains(value + "\n", shown[2]);
            Assert.Contains("13.00 V\n", shown[3]);
            Assert.Contains("Page: SoltatecDCScreen", shown[4]);
            foreach (string value in new[] { "13.60 V", "20.0 A", "OK", "Absorption", "Charging", "14.40 V", "18.0 A", "On" })
                Assert.Contains(value + "\n", shown[4]);
            Assert.Contains("14.00 V\n", shown[5]);

            // The state-of-charge ring and the charge-stage bars are drawn in the indicator green.
            foreach (string png in new[] { "em-1", "s2-1", "s2-2", "dc-1" })
                using (SKBitmap image = SKBitmap.Decode(Path.Combine(phone.Data, png + ".png")))
                    Assert.True(image.Pixels.Count(p => p == new SKColor(0x00, 0xCF, 0x00)) > 100, png + " shows no green");
        }

        [Fact]
        public void DeviceOfAnUnknownIdIsNotSupported()
        {
            // The variant keeps the dongle name of the saved Boat charger, so the app connects and
            // then meets the unknown ID.
            string[] devices = { Variant("Soltatec2", "unknown", "name QuickLink S2", "EE00 9F 2E FF FF 00 87 99 01") };
            string output = phone.Run(Saved, devices, "tap Boat charger", "tap I understand", "wait not supported 30", "show");

            string screen = Phone.LastShown(output);
            Assert.Contains("Page: MainPage", screen);
            Assert.Contains("Alert: Device is not supported by this app [OK]", screen);
        }

        [Fact]
        public void BankAlarmShowsOnTheDashboardMarksTheDeviceAndNotifiesOnce()
        {
            // Bank 1 reports low voltage 6 s after the app first listens.
            string[] devices = { Variant("ExpertModular", "em", "after 6 1F018 01 00 00 05 0C 10 7A 82") };
            // The colour check comes after back, on the Device List row. The 2 s pause gives a
            // second notification time to appear.
            string output = phone.Run(Saved, devices, "tap House bank", "tap I understand", "wait 12.80 V 30",
                "wait alarm_icon.png 20", "tap alarm_icon.png", "wait Low Battery Voltage 5", "show", "back", "colors Via QuickLink EM", Pause(2));

            Assert.Contains("House: Low Battery Voltage\n", Phone.LastShown(output));
            Assert.Contains("colors: ", output);
            Assert.Contains(Red, After(output, "colors"));
            // Comparing with a one-entry array proves the alarm notified exactly once.
            Assert.Equal(new[] { "Notification: Alarm Triggered: House: Low Battery Voltage" }, Notifications(output));
        }

        [Fact]
        public void DeviceErrorShowsOnTheDashboardMarksTheDeviceAndNotifiesOnce()
        {
            // The charger's error list holds one error: 11, low battery voltage.
            string[] devices = { Variant("Soltatec2", "s2", "1F012 01 0B FF FF FF FF FF FF") };
            string output = phone.Run(Saved, devices, "tap Boat charger", "tap I understand", "wait 12.80 V 30",
                "wait alarm_icon.png 10", "tap alarm_icon.png", "wait Low Battery Voltage Error 5", "show", "back", "colors Via QuickLink S2", Pause(2));

            Assert.Contains("Low Battery Voltage Error\n", Phone.LastShown(output));
            Assert.Contains(Red, After(output, "colors"));
            Assert.Equal(new[] { "Notification: Error Occured: Low Battery Voltage Error" }, Notifications(output));
        }

        [Fact]
        public void AnErrorAndABankAlarmStayListedTogetherAndNotifyOnceEach()
        {
            // The error list holds one error all along; bank 1 reports low voltage from 6 s on.
            string[] devices = { Variant("ExpertModular", "em", "1F012 01 0B FF FF FF FF FF FF", "after 6 1F018 01 00 00 05 0C 10 7A 82") };
            // The 10 s pause after the icon appears gives either notification time to repeat.
            string output = phone.Run(Saved, devices, "tap House bank", "tap I understand", "wait 12.80 V 30",
                "wait alarm_icon.png 10", Pause(10), "tap alarm_icon.png", "wait Low Battery Voltage 5", "show");

            Assert.Contains("House: Low Battery Voltage\n", Phone.LastShown(output));
            Assert.Contains("Low Battery Voltage Error\n", Phone.LastShown(output));
            // The two notifications may come in either order, so they are sorted before the
            // comparison.
            Assert.Equal(new[] { "Notification: Alarm Triggered: House: Low Battery Voltage", "Notification: Error Occured: Low Battery Voltage Error" },
                Notifications(output).OrderBy(n => n));
        }
    }
}
