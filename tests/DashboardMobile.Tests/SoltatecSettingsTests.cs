using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// Setup and device commands of the Soltatec2 (ID 536) and SoltatecDC (ID 796) chargers, on the phone.
    /// </summary>
    public class SoltatecSettingsTests : IDisposable
    {
        /// <summary>
        /// Public so other test classes can save the same two chargers.
        /// </summary>
        public const string Chargers = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ListOfDevices>
  <DeviceList><BluetoothName>QuickLink S2</BluetoothName><DeviceName>Boat charger</DeviceName><NAME>9F2EFFFF00871802</NAME><DeviceID>536</DeviceID></DeviceList>
  <DeviceList><BluetoothName>QuickLink DC</BluetoothName><DeviceName>Van charger</DeviceName><NAME>0FC9FEFF00871C03</NAME><DeviceID>796</DeviceID></DeviceList>
</ListOfDevices>";

        const string Back = "tap arrow_left_icon.png";

        readonly Phone phone = new Phone();

        public void Dispose() => phone.Dispose();

        /// <summary>Connects to the saved charger of this device file and opens its Settings page.</summary>
        public static string[] OpenSettings(string name) => new[]
        {
            "tap " + name, "tap I understand", "wait Operating Mode 30", "tap settings_icon.png", "wait About This App",
        };

        /// <summary>Soltatec2.txt with one status message replaced, written into the phone's data folder.</summary>
        string Soltatec2With(string message, string replacement)
        {
            string file = Path.Combine(phone.Data, "Soltatec2.txt");
            Directory.CreateDirectory(phone.Data);
            string text = File.ReadAllText(Phone.DeviceFile("Soltatec2"));
            // Without this check, a stub that no longer holds the message would make Replace do
            // nothing, and the test would run against the unchanged device.
            Assert.Contains(message, text);
            // Replace changes every match in the file, not just the first.
            File.WriteAllText(file, text.Replace(message, replacement));
            return file;
        }

        [Fact]
        public void Soltatec2SetupShowsTheDumpAndKeepsASavedListChoice()
        {
            string output = phone.Run(Chargers, new[] { Phone.DeviceFile("Soltatec2") }, OpenSettings("Boat charger").Concat(new[]
            {
                "tap Setup", "wait Power Supply 20", "tap Battery Bank 1", "wait Restart Voltage", "show", Back,
                "tap Power Supply", "wait Fixed output", "tap Voltage", "wait Power Supply Mode Disabled", "show", "tap OK",
                "tap Power Supply Mode", "wait ✓", "tap On", "wait On | ✓", "show", Back, "wait Fixed output", "show",
                "tap Voltage", "wait ✓", "show", Back, "tap Current", "wait ✓", "show", Back, Back,
                "wait Save settings", "tap Save settings", "wait Save Settings?", "tap Save", "wait About This App 30",
                "tap Setup", "wait Power Supply 20", "tap Power Supply", "wait Fixed output", "show",
            }).ToArray());
            // The shows are: bank 1, the locked-voltage alert, the mode list, the Power Supply
            // page, the voltage list, the current list, then Power Supply read again after the
            // save.
            string[] shown = Phone.Shown(output);
            Assert.Contains("Battery Type\nAGM\n", shown[0]);
            Assert.Contains("Charge Voltage\n14.4V\n", shown[0]);
            Assert.Contains("Charge Current\n20A\n", shown[0]);
            Assert.Contains("Restart Voltage\n12.8V\n", shown[0]);
            // Voltage and current are locked while the power supply mode is off.
            Assert.Contains("Alert: Power Supply Mode Disabled", shown[1]);
            Assert.Contains("row: Off | Operates", shown[2]);
            Assert.Contains("row: On | ✓", shown[2]);
            Assert.Contains("Power Supply Mode\nOn\n", shown[3]);
            Assert.Contains("Voltage\n13.5V\n", shown[3]);
            Assert.Contains("row: 13.5V | ✓", shown[4]);
            Assert.Contains("row: 10A | ✓", shown[5]);
            // Read again from the device after the write.
            Assert.Contains("Page: Soltatec2PowerSupplyScreen", shown[6]);
            Assert.Contains("Power Supply Mode\nOn\n", shown[6]);
        }

        [Fact]
        public void SoltatecDCSetupShowsTheDumpAndKeepsASavedVoltage()
        {
            string output = phone.Run(Chargers, new[] { Phone.DeviceFile("SoltatecDC") }, OpenSettings("Van charger").Concat(new[]
            {
                "tap Setup", "wait QuickLink 20", "tap Output", "wait Max. Charge", "show",
                "tap Battery Type", "wait LiFePO4", "show", "tap Flooded", "wait Exit Current", "show", Back, Back, Back,
                "tap System/Global", "wait Status Output", "show", Back, "tap QuickLink", "wait Bank Output", "show", Back,
                "tap Input", "wait Start Delay", "tap Start Voltage", "wait Range", "type VoltageBox 13.5", Back, "wait Start Delay", "show",
                Back, "wait Save settings", Back, "wait Save Settings?", "tap Save", "wait About This App 30",
                "tap Setup", "wait QuickLink 20", "tap Input", "wait Start Delay", "show",
            }).ToArray());
            // The shows are: Output, the battery type list, Output after Flooded, System/Global,
            // QuickLink, Input after the start voltage entry, then Input read again after the
            // save.
            string[] shown = Phone.Shown(output);
            Assert.Contains("Battery Type\nAGM\n", shown[0]);
            Assert.Contains("Battery Temperature\n25°C\n", shown[0]);
            Assert.Contains("Max. Charge Current\n50A\n", shown[0]);
            Assert.Contains("AGM\n✓\n", shown[1]);
            Assert.Contains("Bulk/Absorption Voltage\n14.6V\n", shown[2]);
            Assert.Contains("Float Voltage\n13.4V\n", shown[2]);
            Assert.Contains("Exit Current\n3.0A\n", shown[2]);
            Assert.Contains("BMS Input Function\nActive High\n", shown[3]);
            Assert.Contains("Status Output\nCharging\n", shown[3]);
            Assert.Contains("Bank Output ID\nBank 1\n", shown[4]);
            Assert.Contains("Start Voltage\n13.5V\n", shown[5]);
            Assert.Contains("Stop Delay (Slow)\n1 hour\n", shown[5]);
            // Read again from the device after the write.
            Assert.Contains("Start Voltage\n13.5V\n", shown[6]);
        }

        [Theory]
        [InlineData("Soltatec2", "Boat charger", "Night Mode")]
        [InlineData("SoltatecDC", "Van charger", "Standby")]
        public void OperatingModeAndFactoryResetAreAnsweredByTheDevice(string family, string name, string mode)
        {
            string output = phone.Run(Chargers, new[] { Phone.DeviceFile(family) }, OpenSettings(name).Concat(new[]
            {
                "tap Operating Mode", "wait Mode", "tap Mode", "wait ✓", "tap " + mode, "wait " + mode + " | ✓", "show",
                Back, "wait Mode", Back, "tap Reset to Factory Defaults", "tap Factory Reset", "wait Confirm Reset", "tap Reset",
                "wait About This App 20", "show", Back, "wait Canvas", "show",
            }).ToArray());
            // Factory Reset leaves the mode chosen before it: the main screen still shows it in
            // shown[2].
            string[] shown = Phone.Shown(output);
            Assert.Contains("row: " + mode + " | ✓", shown[0]);
            Assert.Contains("Page: " + family + "SettingsScreen", shown[1]);
            Assert.DoesNotContain("Alert:", shown[1]);
            Assert.Contains("Page: " + family + "Screen", shown[2]);
            Assert.Contains("Operating Mode\n" + mode + "\n", shown[2]);
        }

        [Fact]
        public void OperatingModeTheDeviceRefusesStaysAsItWas()
        {
            // A mode message of four bytes: the device refuses a write of eight.
            string device = Soltatec2With("1F00E 0A FF FF 3F FF FF FF FF", "1F00E 0A FF FF 3F");
            string output = phone.Run(Chargers, new[] { device }, OpenSettings("Boat charger").Concat(new[]
            {
                "tap Operating Mode", "wait Mode", "tap Mode", "wait ✓", "tap Night Mode", "wait Failed", "show",
                "tap Ok", Back, Back, Back, "wait Canvas", "show",
            }).ToArray());
            string[] shown = Phone.Shown(output);
            Assert.Contains("Alert: Failed to change operating mode", shown[0]);
            // The tick stays on On after the refusal, and the main screen below shows On too.
            Assert.Contains("row: On | ✓", shown[0]);
            Assert.Contains("Operating Mode\nOn\n", shown[1]);
        }

        [Fact]
        public void Soltatec2SetupUnderInstallerLockIsNotWritten()
        {
            // Byte 3 bits 7-6 = 01: the installer lock is on.
            string device = Soltatec2With("1F00E 0A FF FF 3F", "1F00E 0A FF FF 7F");
            string output = phone.Run(Chargers, new[] { device }, OpenSettings("Boat charger").Concat(new[]
            {
                "tap Setup", "wait Power Supply 20", "tap Power Supply", "wait Fixed output", "tap Power Supply Mode", "wait ✓",
                "tap On", Back, Back, "wait Save settings", Back, "wait Save Settings?", "tap Save", "wait Installer Lock", "show",
                "tap OK", "wait About This App", "tap Setup", "wait Power Supply 20", "tap Power Supply", "wait Fixed output", "show",
            }).ToArray());
            string[] shown = Phone.Shown(output);
            Assert.Contains("Alert: Installer Lock | Installer Lock is enabled, cannot save setup.", shown[0]);
            // Still Off: the save was refused, so the reread has the device's old value.
            Assert.Contains("Power Supply Mode\nOff\n", shown[1]);
        }
    }
}
