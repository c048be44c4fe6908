using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// Setup pages as the user meets them on the phone: alarm type thresholds, a kept off value, the filter
    /// row, an unanswered write announce and a page title.
    /// </summary>
    public class SetupPageTests : IDisposable
    {
        const string SavedDevices = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ListOfDevices>
  <DeviceList><BluetoothName>QuickLink EM</BluetoothName><DeviceName>House bank</DeviceName><NAME>EF09FCFF0087240A</NAME><DeviceID>2596</DeviceID></DeviceList>
  <DeviceList><BluetoothName>QuickLink DC</BluetoothName><DeviceName>Van charger</DeviceName><NAME>0FC9FEFF00871C03</NAME><DeviceID>796</DeviceID></DeviceList>
</ListOfDevices>";

        readonly Phone phone = new Phone();

        public void Dispose() => phone.Dispose();

        /// <summary>Connects the saved Expert Modular, opens Settings, Setup, then runs the script.</summary>
        string OnExpertModularSetup(string device, params string[] script) => phone.Run(SavedDevices, new[] { device },
            new[] { "tap House bank", "wait Location Permission", "tap I understand", "wait 12.80 30", "tap settings_icon.png", "tap Setup", "wait Alarm 1 20" }
            .Concat(script).ToArray());

        [Fact]
        public void VHighBank3TypeBringsItsOwnThresholdsOnAlarms1_2And4()
        {
            // Setup fills the per-type thresholds with defaults before the dump, which sets only the
            // current type's: V.Low bank 3 is 10.5/11.0V, V.High bank 3 16.0/16.5V.
            string[] screens = Phone.Shown(OnExpertModularSetup(Phone.DeviceFile("ExpertModular"),
                "tap Alarm 1", "tap Type", "tap V.High (Bank 3)", "back", "show", "back",
                "tap Alarm 2", "tap Type", "tap V.High (Bank 3)", "back", "show", "back",
                "tap Alarm 4", "tap Type", "tap V.High (Bank 3)", "back", "show"));
            Assert.Equal(3, screens.Length);
            Assert.All(screens, screen =>
            {
                Assert.Contains("Type\nV.High (bank 3)\n", screen);
                Assert.Contains("On Value\n16.0V\n", screen);
                Assert.Contains("Off Value\n16.5V\n", screen);
            });
        }

        [Fact]
        public void Alarm2TimeLowOffValueIsKeptAcrossATypeChange()
        {
            // 45 min. goes to the time-low threshold; T.Low keeps its own (default 21: 1°C).
            string[] screens = Phone.Shown(OnExpertModularSetup(Phone.DeviceFile("ExpertModular"),
                "tap Alarm 2", "tap Type", "tap Time.Low (bank 1)", "back", "tap Off Value", "tap 45 min.", "back",
                "tap Type", "tap T.Low (bank 1)", "back", "show",
                "tap Type", "tap Time.Low (bank 1)", "back", "show"));
            Assert.Contains("Off Value\n1°C\n", screens[0]);
            Assert.Contains("Type\nTime.Low (bank 1)\n", screens[1]);
            Assert.Contains("Off Value\n45 min.\n", screens[1]);
        }

        [Fact]
        public void TimeRemainingFilterRowShowsTheTimeRemainingFilter()
        {
            // The dump's time-remaining filter is 2, its temperature filter 1.
            string screen = Phone.LastShown(OnExpertModularSetup(Phone.DeviceFile("ExpertModular"),
                "tap System", "wait Time Remaining Averaging Filter", "show"));
            Assert.Contains("Time Remaining Averaging Filter\n2\n", screen);
        }

        [Fact]
        public void UnansweredWriteAnnounceEndsInFailedToSaveSetup()
        {
            // The dongle never answers the write announce: the third timeout ends the write as failed.
            Directory.CreateDirectory(phone.Data);
            string device = Path.Combine(phone.Data, "silent.txt");
            File.WriteAllLines(device, File.ReadAllLines(Phone.DeviceFile("ExpertModular")).Append("announce silent"));
            string screen = Phone.LastShown(OnExpertModularSetup(device,
                "tap Alarm 1", "tap Type", "tap Off", "back", "back",
                "tap Save settings and return home", "wait Save Settings?", "tap Save", "wait Failed to Save Setup 20", "show"));
            Assert.Contains("Alert: Failed to Save Setup", screen);
        }

        [Fact]
        public void SoltatecDCMaxChargeCurrentPageIsTitledSo()
        {
            string screen = Phone.LastShown(phone.Run(SavedDevices, new[] { Phone.DeviceFile("SoltatecDC") },
                "tap Van charger", "wait Location Permission", "tap I understand", "wait Operating Mode 30", "tap settings_icon.png",
                "tap Setup", "wait Output 20", "tap Output", "tap Max. Charge Current", "show"));
            Assert.Contains("Page: SoltatecDCMaxChargeCurrentScreen\nMax. Charge Current\n", screen);
        }
    }
}
