/*
 * Lets the user choose the function of alarm 4 from fourteen fixed entries and writes the choice
 * into the device object reached through the decoder passed in. The constructor builds one list
 * entry per choice and flags only the entry whose index equals the device's stored
 * DataDump_Alarm4Type. It then binds the list and scrolls to that entry. Tapping an entry with a
 * different value moves the flag, stores the new type, copies the on/off thresholds kept for that
 * type into the live alarm 4 on/off values, and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Dashboard_Mobile.QuickLinkEncoderDecoder;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4TypeScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler reaches the same UsedDevice the constructor read from, and every
        /// change is written straight into that shared object.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Holds the fourteen entries bound to listView; the tap handler flips isVisible on these
        /// same objects instead of rebuilding the list.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        /// <summary>
        /// UsedDecoder.UsedDevice is read here without a check, so both must already be set when
        /// the page is created.
        /// </summary>
        public ExpertModularAlarm4TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored type matches none of the indexes 0 to 13; the list then
            // scrolls to "Off" and no entry is flagged.
            int selected = 0;
            // The array index is the alarm type value stored in the device, so name and comment
            // must keep the same order, and both must hold at least 14 items for the loop below.
            String[] name = { "Off", "V.Low (bank 1)", "V.High (bank 1)", "SOC.Low (bank 1)",
                "Time.Low (bank 1)", "I.Charge (bank 1)", "I.Discharge (bank 1)", "T.Low (bank 1)",
                "T.High (bank 1)", "Midpoint (bank 1)", "V.Low (bank 2)", "V.High (bank 2)",
                "V.Low (bank 3)", "V.High (Bank 3)"  };
            String[] comment =
            {   "Alarm not used.\n",
                "Low battery voltage. When the voltage falls below the On value, the associated alarm will be activated. When the voltage rises above the Off value, this alarm will be deactivated again.\n",
                "High battery voltage. When the voltage rises above the On value, the associated alarm will be activated. When the voltage falls below the Off value, this alarm will be deactivated again.\n",
                "Low State of Charge. When the SoC falls below the On value, the associated alarm will be activated. When the SoC rises above the Off value, this alarm will be deactivated again.\n",
                "Low time remaining. When the time remaining falls below the On value, the associated alarm will be activated. When the time remaining rises above the Off value, this alarm will be deactivated again.\n",
                "High charge current. When the charge current exceeds the On value, the associated alarm will be activated. When the charge current falls below the Off value, this alarm will be deactivated again.\n",
                "High discharge current. When the discharge current exceeds the On value, the associated alarm will be activated. When the charge current falls below the Off value, this alarm will be deactivated again.\n",
                "Low battery temperature. When the temperature falls below the On value, the associated alarm will be activated. When the temperature rises above the Off value, this alarm will be deactivated again.\n",
                "High battery temperature. When the temperature exceeds the On value, the associated alarm will be activated. When the temperature falls below the Off value, this alarm will be deactivated again.\n",
                "Midpoint voltage deviation. When the deviation exceeds the On value, the associated alarm will be activated. When the deviation falls below the Off value, this alarm will be deactivated again.\n",
                "Low battery voltage. When the voltage falls below the On value, the associated alarm will be activated. When the voltage rises above the Off value, this alarm will be deactivated again.\n",
                "High battery voltage. When the voltage rises above the On value, the associated alarm will be activated. When the voltage falls below the Off value, this alarm will be deactivated again.\n",
                "Low battery voltage. When the voltage falls below the On value, the associated alarm will be activated. When the voltage rises above the Off value, this alarm will be deactivated again.\n",
                "High battery voltage. When the voltage rises above the On value, the associated alarm will be activated. When the voltage falls below the Off value, this alarm will be deactivated again.\n" };
            Boolean isVisible = false;
            // Example: with DataDump_Alarm4Type equal to 3, only index 3, "SOC.Low (bank 1)", gets
            // isVisible true and selected becomes 3; every other entry is added unflagged.
            for (Int16 i = 0; i < 14; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4Type == i)
                {
                    isVisible = true;
                    selected = i;
                }
                else
                {
                    isVisible = false;
                }
                // The index becomes FunctionValue, which the tap handler compares with the
                // device's type, writes back and matches against the switch cases.
                dataRange.Items.Add(new ValueAndVisible(name[i], isVisible, (UInt16)i, comment[i]));
            }

            listView.ItemsSource = dataRange.Items;
            // Centres the current choice without animation so it is visible when the page opens,
            // even if it sits far down the list.
            listView.ScrollTo(dataRange.Items.ElementAt(selected), ScrollToPosition.Center, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            // The choice has already been written to the device on tap, so leaving the page needs
            // no save step.
            Navigation.PopAsync();
        }


        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // ItemsSource is dataRange.Items, so tapped items are the ValueAndVisible objects
            // built in the constructor.
            var val = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected does nothing: the thresholds are not
            // recopied and SetupChanged is not set.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type != val.FunctionValue)
            {
                // Entries are matched by StringValue rather than FunctionValue. All fourteen names
                // differ, so exactly one entry ends up flagged.
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    if (val.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                // The type is stored before the switch, so it changes even when no case below
                // matches.
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type = val.FunctionValue;
                // Each case replaces the live on/off pair with the pair saved for the chosen type.
                // No case here is written for Off, and a value matching no case leaves the live
                // on/off values as they were.
                switch (val.FunctionValue)
                {
                    case (UInt16)EnumAlarmType.VLowBank1: //V.Low Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4VLowBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4VLowBank1OffValue;
                        break;
                    case (UInt16)EnumAlarmType.VHighBank1: // V.High Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4VHighBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4VHighBank1OffValue;
                        break;
                    case (UInt16)EnumAlarmType.SOCLow: // SOC.Low Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4SOCLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4SOCLowOffValue;
                        break;
                    case (UInt16)EnumAlarmType.TimeLow: //Time.Low Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4TimeLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4TimeLowOffValue;
                        break;
                    // From here through the midpoint case, the saved properties carry no bank in
                    // their names, unlike the voltage cases above and below.
                    case (UInt16)EnumAlarmType.IChargeBank1: // I.Charge Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4IChargeOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4IChargeOffValue;
                        break;
                    case (UInt16)EnumAlarmType.IDischBank1: // I.Discharge Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4IDischOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4IDischOffValue;
                        break;
                    case (UInt16)EnumAlarmType.TLowBank1: // T.Low Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4TLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4TLowOffValue;
                        break;
                    case (UInt16)EnumAlarmType.THighBank1: // T.High Bank 1
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4THighOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4THighOffValue;
                        break;
                    case (UInt16)EnumAlarmType.MidpntBank12: //Midpoint Bank 1-2
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4MidpntOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4MidpntOffValue;
                        break;
                    case (UInt16)EnumAlarmType.VLowBank2: // V.Low Bank 2
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4VLowBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4VLowBank2OffValue;
                        break;
                    case (UInt16)EnumAlarmType.VHighBank2: // V.High Bank 2
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4VHighBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4VHighBank2OffValue;
                        break;
                    case (UInt16)EnumAlarmType.VLowBank3: // V.Low Bank 3
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4VLowBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4VLowBank3OffValue;
                        break;
                    case (UInt16)EnumAlarmType.VHighBank3: // V.High Bank 3
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = HomeScreenDecoder.UsedDevice.Alarm4VHighBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = HomeScreenDecoder.UsedDevice.Alarm4VHighBank3OffValue;
                        break;
                }
                // Set after every real change of type, including a change to a value with no
                // matching case, so the device setup is marked as modified.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
