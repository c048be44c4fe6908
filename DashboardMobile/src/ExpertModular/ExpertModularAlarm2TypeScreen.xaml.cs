/*
 * Lets the user pick the type of a second alarm from fourteen fixed options, each shown with a
 * label and a description. The constructor builds one ValueAndVisible row per option and marks the
 * row whose index equals the device's current DataDump_Alarm2Type. It then binds the rows to
 * listView and scrolls to that row. Tapping a different row moves the mark, stores the new type on
 * the device reached through the decoder passed in, copies that type's stored On and Off values
 * into the DataDump alarm 2 fields, and sets SetupChanged to 1.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularAlarm2TypeScreen : ContentPage
	{
        /// <summary>
        /// Kept so the tap handler can reach the same decoder, and through it the device, after the
        /// constructor has returned.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Holds the rows bound to listView; the tap handler walks these same items to move the
        /// mark, so they must stay the collection given to ItemsSource.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
         public ExpertModularAlarm2TypeScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Stays 0 when the stored type matches no index from 0 to 13, so the list then scrolls
            // to the "Off" row while no row is marked.
            int selectedIndex = 0;
            // The index of each label is the value stored as the alarm type, so this order must
            // match alarmDescriptions and the cases in listView_ItemTapped.
            String[] alarmTypes =        { "Off",
                                "V.Low (bank 1)",
                                "V.High (bank 1)",
                                "SOC.Low (bank 1)",
                                "Time.Low (bank 1)",
                                "I.Charge (bank 1)",
                                "I.Discharge (bank 1)",
                                "T.Low (bank 1)",
                                "T.High (bank 1)",
                                "Midpoint (bank 1)",
                                "V.Low (bank 2)",
                                "V.High (bank 2)",
                                "V.Low (bank 3)",
                                "V.High (Bank 3)",
                                    };
            // Parallel to alarmTypes by index; both need at least 14 entries or the loop below
            // throws IndexOutOfRangeException.
            String[] alarmDescriptions =        {
                                "Alarm not used.\n",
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
                                "High battery voltage. When the voltage rises above the On value, the associated alarm will be activated. When the voltage falls below the Off value, this alarm will be deactivated again.\n" ,
                                "Low battery voltage. When the voltage falls below the On value, the associated alarm will be activated. When the voltage rises above the Off value, this alarm will be deactivated again.\n",
                                "High battery voltage. When the voltage rises above the On value, the associated alarm will be activated. When the voltage falls below the Off value, this alarm will be deactivated again.\n"
                                    };

           bool temp = false;
            // The bound of 14 equals the number of labels and descriptions; adding an option means
            // changing all three together.
            for (short x = 0; x < 14; x++)
            {
                // At most one x can equal the stored type, so at most one row starts with
                // isVisible true.
                if (UsedDecoder.UsedDevice.DataDump_Alarm2Type == x)
                {
                    temp = true;
                    selectedIndex = x;
                }
                else
                {
                    temp = false;
                }
                // x becomes the row's FunctionValue, the number later written back as the alarm
                // type; for example "SOC.Low (bank 1)" at x = 3 gets FunctionValue 3.
                dataRange.Items.Add(new ValueAndVisible(alarmTypes[x], temp, (ushort)x,alarmDescriptions[x]));
            }
            listView.ItemsSource = dataRange.Items;
            // ElementAt(selectedIndex) finds the marked row because rows were added in index
            // order; the scroll is centred and not animated.
            listView.ScrollTo(dataRange.Items.ElementAt(selectedIndex), ScrollToPosition.Center, false);
        }
		
        private void ReturnToPage(object sender, EventArgs e)
        {
            // Only leaves the page; there is nothing to save here, because each tap has already
            // written its choice to the device.
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Rows are ValueAndVisible objects, so the as-cast yields the tapped row.
            ValueAndVisible temp = e.Item as ValueAndVisible;
            // Tapping the already selected type does nothing, so the On and Off values are not
            // overwritten and SetupChanged is not set.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2Type != temp.FunctionValue)
            {
                foreach (ValueAndVisible t in dataRange.Items)
                {
                    // Rows are matched by label, which works because every label in alarmTypes is
                    // distinct, leaving exactly the tapped row marked.
                    if (temp.StringValue == t.StringValue)
                    {
                        t.isVisible = true;
                    }
                    else
                        t.isVisible = false;
                }
                // The type is stored before the switch, which then picks the saved thresholds
                // belonging to that type.
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2Type = temp.FunctionValue;
                // Value 0 ("Off") has no case, so the DataDump On and Off values keep whatever
                // they held before; for example, tapping "T.High (bank 1)" gives FunctionValue 8,
                // which copies Alarm2THighOnValue and Alarm2THighOffValue.
                switch(temp.FunctionValue)
                {
                    case 1:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2VLowBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2VLowBank1OffValue;
                        break;
                    case 2:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2VHighBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2VHighBank1OffValue;
                        break;
                    case 3:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2SOCLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2SOCLowOffValue;
                        break;
                    case 4:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2TimeLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2TimeLowOffValue;
                        break;
                    case 5:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2IChargeOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2IChargeOffValue;
                        break;
                    case 6:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2IDischOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2IDischOffValue;
                        break;
                    case 7:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2TLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2TLowOffValue;
                        break;
                    case 8:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2THighOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2THighOffValue;
                        break;
                    case 9:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2MidpntOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2MidpntOffValue;
                        break;
                    case 10:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2VLowBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2VLowBank2OffValue;
                        break;
                    case 11:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2VHighBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2VHighBank2OffValue;
                        break;
                    case 12:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2VLowBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2VLowBank3OffValue;
                        break;
                    case 13:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = HomeScreenDecoder.UsedDevice.Alarm2VHighBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = HomeScreenDecoder.UsedDevice.Alarm2VHighBank3OffValue;
                        break;
                }
                // Set only when the type has actually changed, since the whole block is skipped
                // for a repeat tap on the current type.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
