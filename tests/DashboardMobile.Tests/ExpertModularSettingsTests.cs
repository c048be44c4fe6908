using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// The ExpertModular's Settings on the phone: the setup, status and history dumps, the editors and the
    /// dump write, the installer lock, resets and manual synchronize, against stubs/devices/ExpertModular.txt.
    /// </summary>
    public class ExpertModularSettingsTests : IDisposable
    {
        const string History = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ListOfDevices>
  <DeviceList><BluetoothName>QuickLink EM</BluetoothName><DeviceName>Expert Modular</DeviceName><NAME>0a248700fffc09ef</NAME><DeviceID>2596</DeviceID></DeviceList>
</ListOfDevices>";

        /// <summary>From the Device List to the device's Settings.</summary>
        static readonly string[] ToSettings = { "tap Expert Modular", "wait I understand", "tap I understand", "wait 12.80 30", "tap settings_icon.png", "wait Manual Synchronize" };

        /// <summary>From Settings to Setup, once the function dump is read.</summary>
        static readonly string[] ToSetup = { "tap Setup", "wait Advanced 20" };

        readonly Phone phone = new Phone();

        public void Dispose() => phone.Dispose();

        string Run(string device, params string[] script) => phone.Run(History, new[] { device }, ToSettings.Concat(script).ToArray());

        /// <summary>The device file with these changes, written into the phone's data folder.</summary>
        string Variant(Func<string[], string[]> change)
        {
            Directory.CreateDirectory(phone.Data);
            string path = Path.Combine(phone.Data, "ExpertModular.txt");
            File.WriteAllLines(path, change(File.ReadAllLines(Phone.DeviceFile("ExpertModular"))));
            return path;
        }

        /// <summary>Alarm 3 I.Discharge, alarm 4 Time.Low and auto-sync mode Legacy in the function dump.</summary>
        string AlarmsOnDevice() => Variant(lines =>
        {
            int[] dump = Enumerable.Range(0, lines.Length).Where(i => lines[i].StartsWith("1FFE2")).ToArray();
            lines[dump[7]] = "1FFE2 00 00 00 00 00 00 00 00 00 06 01 EA 00 5A 00 02";
            lines[dump[8]] = "1FFE2 00 08 00 02 00 00 00 03 00 00 00 00 00 04 00 1D";
            lines[dump[9]] = "1FFE2 00 41 00 1A 00 00 00 01 00 00 00 09 00 00 00 00";
            lines[dump[12]] = "1FFE2 00 00 00 00 00 00 00 00 00 01 00 41 00 0F 00 06";
            return lines;
        });

        /// <summary>The screens the script's `show` commands printed, in order.</summary>
        static string[] Shown(string output) =>
            output.Split("> show").Skip(1).Select(s => s.Contains("\n> ") ? s.Substring(0, s.IndexOf("\n> ")) : s).ToArray();

        /// <summary>A settings row as the screen prints it: its name, then its value.</summary>
        static string Row(string name, string value) => name + "\n" + value + "\n";

        static void Rows(string screen, params string[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
                Assert.Contains(Row(namesAndValues[i], namesAndValues[i + 1]), screen);
        }

        [Fact]
        public void StatusHistoryAndEverySetupPageShowTheDumps()
        {
            string output = Run(AlarmsOnDevice(), new[] { "tap Status", "wait 36 h 20", "show", "tap arrow_left_icon.png",
                    "wait History", "tap History", "wait Alarm 4 Count 20", "show", "tap arrow_left_icon.png", "wait Setup" }
                .Concat(ToSetup)
                .Concat(new[] { ("Battery Bank 1", "Peukert"), ("Battery Bank 2", "Function"), ("Battery Bank 3", "Function"),
                    ("System", "Maintenance Interval"), ("Alarm 1", "Contact"), ("Alarm 2", "Contact"), ("Alarm 3", "Contact"),
                    ("Alarm 4", "Contact"), ("Display", "Auto Hide"), ("Global", "Temperature Units"), ("Advanced", "Averaging Filter") }
                    .SelectMany(page => new[] { "tap " + page.Item1, "wait " + page.Item2, "show", "tap arrow_left_icon.png", "wait Advanced" }))
                .ToArray());
            string[] shown = Shown(output);
            Assert.Equal(13, shown.Length);
            Rows(shown[0], "State of Health", "98 %", "Alarm 1", "Off", "Total Hours", "1250 h", "Maintenance Hours", "250 h",
                "Hours Since Charged", "12 h", "Hours Since Synchronized", "36 h");
            Rows(shown[1], "Average Discharge", "35.0 Ah", "Average Discharge Depth", "18 %", "Deepest Discharge", "120.0 Ah",
                "Total Amp-hours Removed", "12500.0 Ah", "Total kWh Charged", "1680 kWh", "Cycle Count", "85",
                "Synchronization Count", "40", "Alarm 1 Count", "2", "Alarm 3 Count", "1");
            Rows(shown[2], "Battery Type", "AGM", "Battery Capacity", "200Ah", "Nominal Discharge Rate", "20h",
                "Nominal Temperature", "25°C", "Peukert's Exponent", "1.25", "Average Battery Temperature", "25°C", "Name", "House");
            Rows(shown[3], "Function", "Aux. Bat", "Type", "AGM", "Name", "Start");
            Rows(shown[4], "Function", "Disable");
            Rows(shown[5], "Time Remaining Averaging Filter", "2", "Enable Maintenace Hour Count", "On", "Maintenance Interval", "500h");
            Rows(shown[6], "Type", "V.Low (bank 1)", "On Value", "11.5V", "Off Value", "12.5V", "On Delay", "1 min.",
                "Off Delay", "1 min.", "Warning", "Visible + Audible", "Contact", "Internal");
            Rows(shown[7], "Type", "SOC.Low (bank 1)", "On Value", "50%", "Off Value", "80%", "On Delay", "30 sec.",
                "Off Delay", "30 sec.", "Warning", "Visible", "Contact", "Off");
            Rows(shown[8], "Type", "I.Discharge (bank 1)", "On Value", "50.0A", "Off Value", "10.0A", "On Delay", "10 sec.",
                "Off Delay", "2 min.", "Warning", "Visible + Audible", "Contact", "External 2");
            Rows(shown[9], "Type", "Time.Low (bank 1)", "On Value", "30 min.", "Off Value", "2 hour", "On Delay", "1 hour",
                "Off Delay", "0 sec.", "Warning", "Visible", "Contact", "External 8");
            Rows(shown[10], "Show Voltage", "On", "Show Bank 2 Voltage", "On", "Show Bank 3 Voltage", "Off", "Auto Hide Parameter", "Off");
            Rows(shown[11], "Backlight Timer", "1 min.", "Backlight Auto On", "On", "Alarm Contact Polarity", "N/O", "Temperature Units", "°C");
            Rows(shown[12], "Auto-Sync Mode", "Legacy", "Auto-Sync Voltage", "13.5V", "Auto-Sync Current", "2.0%",
                "Auto-Sync Time", "1 min.", "Auto-Sync Sensitivity", "5", "Bank 1 Series Cell Count", "6", "Temperature Averaging Filter", "1");
        }
    }
}
