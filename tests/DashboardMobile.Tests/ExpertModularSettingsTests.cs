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
        /// <summary>
        /// One saved device, so the Device List has the single "Expert Modular" row that ToSettings
        /// taps first.
        /// </summary>
        const string History = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ListOfDevices>
  <DeviceList><BluetoothName>QuickLink EM</BluetoothName><DeviceName>Expert Modular</DeviceName><NAME>0a248700fffc09ef</NAME><DeviceID>2596</DeviceID></DeviceList>
</ListOfDevices>";

        /// <summary>From the Device List to the device's Settings.</summary>
        static readonly string[] ToSettings = { "tap Expert Modular", "wait I understand", "tap I understand", "wait 12.80 30", "tap settings_icon.png", "wait Manual Synchronize" };

        /// <summary>From Settings to Setup, once the function dump is read.</summary>
        static readonly string[] ToSetup = { "tap Setup", "wait Advanced 20" };

        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own Phone
        /// and data folder, and Variant files never carry over between tests.
        /// </summary>
        readonly Phone phone = new Phone();

        public void Dispose() => phone.Dispose();

        /// <summary>
        /// Every script starts on the Device List and walks to Settings first, so the commands
        /// passed in start on the Settings page. The history file is rewritten on every run.
        /// </summary>
        string Run(string device, params string[] script) => phone.Run(History, new[] { device }, ToSettings.Concat(script).ToArray());

        /// <summary>The device file with these changes, written into the phone's data folder.</summary>
        string Variant(Func<string[], string[]> change)
        {
            // Variant can be called before Run has created the data folder, so the folder is made
            // here.
            Directory.CreateDirectory(phone.Data);
            string path = Path.Combine(phone.Data, "ExpertModular.txt");
            // The stub is read fresh on each call. The change function may edit the array in
            // place, as AlarmsOnDevice does, or return a new one.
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

        /// <summary>A settings row as the screen prints it: its name, then its value.</summary>
        static string Row(string name, string value) => name + "\n" + value + "\n";

        /// <summary>
        /// Takes name/value pairs. An odd count throws on the last name. Only each pair's own
        /// adjacency is checked, not the order between pairs.
        /// </summary>
        static void Rows(string screen, params string[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
                Assert.Contains(Row(namesAndValues[i], namesAndValues[i + 1]), screen);
        }

        [Fact]
        public void StatusHistoryAndEverySetupPageShowTheDumps()
        {
            // The show order is Status, History, then the eleven Setup pages in the listed order.
            // Each page's wait text is a row of that page, so its show runs only after the page
            // has loaded. "wait Advanced" confirms the Setup list is back before the next tap.
            string output = Run(AlarmsOnDevice(), new[] { "tap Status", "wait 36 h 20", "show", "tap arrow_left_icon.png",
                    "wait History", "tap History", "wait Alarm 4 Count 20", "show", "tap arrow_left_icon.png", "wait Setup" }
                .Concat(ToSetup)
                .Concat(new[] { ("Battery Bank 1", "Peukert"), ("Battery Bank 2", "Function"), ("Battery Bank 3", "Function"),
                    ("System", "Maintenance Interval"), ("Alarm 1", "Contact"), ("Alarm 2", "Contact"), ("Alarm 3", "Contact"),
                    ("Alarm 4", "Contact"), ("Display", "Auto Hide"), ("Global", "Temperature Units"), ("Advanced", "Averaging Filter") }
                    .SelectMany(page => new[] { "tap " + page.Item1, "wait " + page.Item2, "show", "tap arrow_left_icon.png", "wait Advanced" }))
                .ToArray());
            string[] shown = Phone.Shown(output);
            // 13 = Status + History + 11 Setup pages. A missing or extra show shifts every index
            // below.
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
            // Alarms 3 and 4 here, and Auto-Sync Mode Legacy in shown[12], come from the lines
            // AlarmsOnDevice replaced, not from the stub as shipped.
            Rows(shown[8], "Type", "I.Discharge (bank 1)", "On Value", "50.0A", "Off Value", "10.0A", "On Delay", "10 sec.",
                "Off Delay", "2 min.", "Warning", "Visible + Audible", "Contact", "External 2");
            Rows(shown[9], "Type", "Time.Low (bank 1)", "On Value", "30 min.", "Off Value", "2 hour", "On Delay", "1 hour",
                "Off Delay", "0 sec.", "Warning", "Visible", "Contact", "External 8");
            Rows(shown[10], "Show Voltage", "On", "Show Bank 2 Voltage", "On", "Show Bank 3 Voltage", "Off", "Auto Hide Parameter", "Off");
            Rows(shown[11], "Backlight Timer", "1 min.", "Backlight Auto On", "On", "Alarm Contact Polarity", "N/O", "Temperature Units", "°C");
            Rows(shown[12], "Auto-Sync Mode", "Legacy", "Auto-Sync Voltage", "13.5V", "Auto-Sync Current", "2.0%",
                "Auto-Sync Time", "1 min.", "Auto-Sync Sensitivity", "5", "Bank 1 Series Cell Count", "6", "Temperature Averaging Filter", "1");
        }

        [Fact]
        public void StatusShowsVersionsBelowOneHundredWithLeadingZeros()
        {
            // hardware version 5 and auxiliary version 0
            string device = Variant(lines => lines.Select(l => l.StartsWith("1F002") ? "1F002 6A 00 05 00 64 00 00 00" : l).ToArray());
            string output = Run(device, "tap Status", "wait 36 h 20", "show");
            Rows(Phone.LastShown(output), "Firmware Version", "1.0.6", "Hardware Version", "0.0.5", "Auxiliary Version", "0.0.0");
        }

        [Fact]
        public void EditorsChangeValuesAndSavingWritesThemToTheDevice()
        {
            // Editors first, then Save, then back into Setup. The last two shows read what the
            // device returns after the write, not what the editors held.
            string output = Run(Phone.DeviceFile("ExpertModular"), ToSetup.Concat(new[] {
                "tap Battery Bank 1", "wait Peukert",
                // numeric: the renderer keeps only digits; out of range asks; an empty entry keeps the value
                "tap Battery Capacity", "wait Range", "type BatteryCapacityBox 12a", "show", "tap arrow_left_icon.png", "wait 12Ah",
                "tap Battery Capacity", "wait Range", "type BatteryCapacityBox 5", "tap arrow_left_icon.png", "wait Out of Range", "show",
                "tap Change value", "show", "tap arrow_left_icon.png", "wait Out of Range", "tap Cancel", "wait Peukert",
                "tap Battery Capacity", "wait Range", "type BatteryCapacityBox ", "tap arrow_left_icon.png", "wait Peukert",
                // list: the tick moves
                "tap Battery Type", "wait LiFePO4", "tap Gel", "show", "tap arrow_left_icon.png", "wait Peukert", "show",
                "tap arrow_left_icon.png", "wait Advanced",
                // on/off
                "tap Display", "wait Show Voltage", "tap Show Voltage", "wait On", "tap Off", "show", "tap arrow_left_icon.png",
                "wait Auto Hide", "tap arrow_left_icon.png", "wait Save settings", "show",
                "tap Save settings", "wait Save Settings?", "tap Save", "wait Manual Synchronize 20" })
                .Concat(ToSetup).Concat(new[] {
                "tap Battery Bank 1", "wait Peukert", "show", "tap arrow_left_icon.png", "wait Advanced",
                "tap Display", "wait Auto Hide", "show" }).ToArray());
            string[] shown = Phone.Shown(output);
            // The nine shows are: the entry after typing 12a, the Out of Range alert, the capacity
            // page after Change value, the type list, bank 1, the Show Voltage list, Settings with
            // the pending save, then bank 1 and Display after the reread.
            Assert.Equal(9, shown.Length);
            Assert.Contains("Entry BatteryCapacityBox: 12\n", shown[0]);
            Assert.Contains("Alert: Out of Range [Change value] [Cancel]", shown[1]);
            Assert.Contains("Page: ExpertModularBank1CapacityScreen", shown[2]);
            Assert.DoesNotContain("Alert:", shown[2]);
            Assert.Contains("row: Gel | ✓\n  row: AGM\n", shown[3]);
            Rows(shown[4], "Battery Type", "Gel", "Battery Capacity", "12Ah");
            Assert.Contains("row: Off | ✓\n  row: On\n", shown[5]);
            Assert.Contains("Save settings and return home", shown[6]);
            // read back from the device after the save: the new values are kept, the others unchanged
            Assert.DoesNotContain("Save settings and return home", output.Substring(output.LastIndexOf("> tap Setup")));
            Rows(shown[7], "Battery Type", "Gel", "Battery Capacity", "12Ah", "Nominal Discharge Rate", "20h",
                "Nominal Temperature", "25°C", "Peukert's Exponent", "1.25", "Average Battery Temperature", "25°C", "Name", "House");
            Rows(shown[8], "Show Voltage", "Off", "Show Current", "On", "Show Bank 3 Voltage", "Off", "Auto Hide Parameter", "Off");
        }

        [Fact]
        public void NumericEditorsTakeTheirMinimumAndMaximumAndRefuseBeyond()
        {
            // Four shows are avoided per bound: each wrong entry must raise Out of Range, Change
            // value reopens the editor, and the bound itself is accepted. That gives two shows per
            // call, one at the minimum and one at the maximum.
            string[] Limits(string row, string box, string below, string min, string above, string max) => new[] {
                "tap " + row, "wait Range", "type " + box + " " + below, "tap arrow_left_icon.png", "wait Out of Range", "tap Change value",
                "type " + box + " " + min, "tap arrow_left_icon.png", "wait Contact", "show",
                "tap " + row, "wait Range", "type " + box + " " + above, "tap arrow_left_icon.png", "wait Out of Range", "tap Change value",
                "type " + box + " " + max, "tap arrow_left_icon.png", "wait Contact", "show" };
            // AlarmsOnDevice makes alarm 3 I.Discharge, so its On Value is in amps: 1 to 600 A,
            // against 7 to 70 V for alarm 1. Battery Capacity is 10 to 10000 Ah.
            string output = Run(AlarmsOnDevice(), ToSetup.Concat(new[] {
                    "tap Battery Bank 1", "wait Peukert",
                    "tap Battery Capacity", "wait Range", "type BatteryCapacityBox 9", "tap arrow_left_icon.png", "wait Out of Range", "tap Change value",
                    "type BatteryCapacityBox 10", "tap arrow_left_icon.png", "wait Peukert", "show",
                    "tap Battery Capacity", "wait Range", "type BatteryCapacityBox 10001", "tap arrow_left_icon.png", "wait Out of Range", "tap Change value",
                    "type BatteryCapacityBox 10000", "tap arrow_left_icon.png", "wait Peukert", "show",
                    "tap arrow_left_icon.png", "wait Advanced", "tap Alarm 1", "wait Contact" })
                .Concat(Limits("On Value", "Alarm1OnValueBox", "6.9", "7", "70.1", "70"))
                .Concat(new[] { "tap arrow_left_icon.png", "wait Advanced", "tap Alarm 3", "wait Contact" })
                .Concat(Limits("On Value", "Alarm3OnValueBox", "0.9", "1", "600.1", "600")).ToArray());
            string[] shown = Phone.Shown(output);
            // 6 = two capacity shows + two per Limits call.
            Assert.Equal(6, shown.Length);
            // One alert below and one above for each of the three editors. Split gives one more
            // piece than there are matches, hence the -1.
            Assert.Equal(6, output.Split("Alert: Out of Range").Length - 1);
            Rows(shown[0], "Battery Capacity", "10Ah");
            Rows(shown[1], "Battery Capacity", "10000Ah");
            Rows(shown[2], "On Value", "7.0V");
            Rows(shown[3], "On Value", "70.0V");
            Rows(shown[4], "On Value", "1.0A");
            Rows(shown[5], "On Value", "600.0A");
        }

        [Fact]
        public void DeviceRefusingTheWriteGivesFailedToSaveSetupAndKeepsItsDump()
        {
            // The appended "announce nak" line makes the stub device refuse the write.
            string device = Variant(lines => lines.Append("announce nak").ToArray());
            string output = Run(device, ToSetup.Concat(new[] {
                "tap Display", "wait Show Voltage", "tap Show Voltage", "wait On", "tap Off", "tap arrow_left_icon.png",
                "wait Auto Hide", "tap arrow_left_icon.png", "wait Save settings", "tap Save settings", "wait Save Settings?", "tap Save",
                "wait Failed to Save Setup", "show", "tap Try Again", "wait Failed to Save Setup", "show", "tap Don't Save",
                "wait Manual Synchronize", "show" }).Concat(ToSetup).Concat(new[] { "tap Display", "wait Auto Hide", "show" }).ToArray());
            string[] shown = Phone.Shown(output);
            // The four shows are: the first alert, the same alert after Try Again, Settings after
            // Don't Save, and Display read again.
            Assert.Equal(4, shown.Length);
            Assert.Contains("Alert: Failed to Save Setup | An error occured while saving setup data. Would you like to try again? [Try Again] [Don't Save]", shown[0]);
            Assert.Contains("Alert: Failed to Save Setup", shown[1]);
            Assert.Contains("Page: ExpertModularSettingsScreen", shown[2]);
            // Show Voltage is back to On because the reread comes from the device, whose dump the
            // refused write left as it was.
            Rows(shown[3], "Show Voltage", "On");
        }

        [Fact]
        public void InstallerLockSendsSetupRowsToThePinPageUntilTheRightPinUnlocks()
        {
            // locked by the device with its own PIN 1234
            string device = Variant(lines => lines.Select(l => l.StartsWith("1F00E") ? "1F00E 0A FF FF 7F FF FF FF FF" : l).ToArray());
            string output = Run(device, ToSetup.Concat(new[] {
                "tap Battery Bank 1", "wait Peukert", "tap Battery Type", "wait Unlock Device", "show",
                "tap 4", "tap 3", "tap 2", "tap 1", "wait Incorrect PIN code", "show", "tap OK",
                "tap 1", "tap 2", "tap 3", "tap 4", "wait Peukert", "show", "tap Battery Type", "wait LiFePO4", "show",
                "tap arrow_left_icon.png", "wait Peukert", "tap arrow_left_icon.png", "wait Advanced", "tap arrow_left_icon.png",
                "wait Lock Setup", "tap Lock Setup", "wait Lock Device", "tap 5", "tap 6", "tap 7", "tap 8", "wait Unlock Setup", "show",
                "tap Setup", "wait Advanced 20", "tap Alarm 1", "wait Contact", "tap Warning", "wait Page: ExpertModularLockUnlockScreen", "show",
                "tap 5", "tap 6", "tap 7", "tap 8", "wait Contact", "tap Warning", "wait Page: ExpertModularAlarm1WarningScreen", "show" }).ToArray());
            string[] shown = Phone.Shown(output);
            // The seven shows are: the PIN page instead of the type list, the wrong-PIN alert,
            // bank 1 unlocked with no lock icon, the type list, Settings showing the lock, the PIN
            // page from an Alarm 1 row, and that row's page after 5678.
            Assert.Equal(7, shown.Length);
            Assert.Contains("Page: ExpertModularLockUnlockScreen", shown[0]);
            Assert.Contains("Alert: Incorrect PIN code [OK]", shown[1]);
            Assert.Contains("Page: ExpertModularBank1SettingsScreen", shown[2]);
            Assert.DoesNotContain("lock_icon.png", shown[2]);
            Assert.Contains("Page: ExpertModularBank1TypeScreen", shown[3]);
            Assert.Contains("Unlock Setup & Reset Menu", shown[4]);
            Assert.Contains("Button:  (lock_icon.png)", shown[4]);
            Assert.Contains("Page: ExpertModularLockUnlockScreen", shown[5]);
            Assert.Contains("Page: ExpertModularAlarm1WarningScreen", shown[6]);
        }

        [Fact]
        public void ResetsAndManualSynchronizeAreAnsweredByTheDevice()
        {
            string output = Run(Phone.DeviceFile("ExpertModular"), new[] { "tap Reset", "wait Factory Reset" }
                .Concat(new[] { "Reset Alarms", "Reset Maintenance Hours", "Reset Battery", "Factory Reset" }
                    .SelectMany(reset => new[] { "tap " + reset, "wait Confirm Reset", "tap Reset", "wait Factory Reset" }))
                .Concat(new[] { "tap arrow_left_icon.png", "wait Manual Synchronize", "tap Manual Synchronize",
                    "wait Confirm Manual Synchronize", "tap Synchronize", "wait Failed 3", "show" }).ToArray());
            // One Confirm Reset alert per reset button, four in all.
            Assert.Equal(4, output.Split("Alert: Confirm Reset").Length - 1);
            Assert.Contains("Alert: Confirm Manual Synchronize", output);
            // The echoed wait command and any quoted "Failed" are removed first, so only a failure
            // printed by the app makes this fail.
            Assert.DoesNotContain("Failed", output.Replace("wait Failed", "").Replace("\"Failed\"", ""));
            Assert.Contains("Page: ExpertModularSettingsScreen", Phone.LastShown(output));
        }
    }
}
