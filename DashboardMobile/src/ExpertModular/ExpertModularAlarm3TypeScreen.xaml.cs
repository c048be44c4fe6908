/*
 * The page shows the fourteen alarm 3 types as a list, ticks the type currently stored in the
 * decoder's device, and writes the user's choice back into that device. The constructor builds one
 * row per type from two parallel arrays, where a row's position is also its type code, then
 * scrolls to the ticked row. Tapping a different row moves the tick, stores the new type code, and
 * copies that type's saved On/Off threshold pair into the alarm 3 On/Off values. Every change goes
 * through the decoder given to the constructor, and nothing further is saved when the page is
 * left.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// Allows the user to select the Alarm 3 Type.

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3TypeScreen : ContentPage
    {
        /// <summary>
        /// Kept from the constructor so the tap handler can read and change the same device's alarm
        /// 3 settings.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// The rows bound to listView; a row's isVisible flag is what shows its tick, so at most
        /// one row should have it set.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        /// <summary>
        /// UsedDecoder and its UsedDevice must not be null, because the loop below reads
        /// DataDump_Alarm3Type for every row.
        /// </summary>
        public ExpertModularAlarm3TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            // Disable Navigation bar
            NavigationPage.SetHasNavigationBar(this, false);
            // Keep the decoder
            HomeScreenDecoder = UsedDecoder;

            // Find default Type
            int FoundDefaultValue = 0;

            // Fill in Type enumerators
            String[] TypeStringList = { "Off", "V.Low (bank 1)", "V.High (bank 1)", "SOC.Low (bank 1)", "Time.Low (bank 1)", "I.Charge (bank 1)", "I.Discharge (bank 1)", 
                "T.Low (bank 1)", "T.High (bank 1)", "Midpoint (bank 1)", "V.Low (bank 2)", "V.High (bank 2)", "V.Low (bank 3)", "V.High (Bank 3)"};

            //  Comment list
            String[] TypeCommentList = {"Alarm not used.\n",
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
                                        "High battery voltage. When the voltage rises above the On value, the associated alarm will be activated. When the voltage falls below the Off value, this alarm will be deactivated again.\n"
           };

            // The two arrays above must have the same length and order, because row i takes its
            // label and its comment from index i; a shorter comment array would throw
            // IndexOutOfRangeException partway through the loop.
            bool VisibleDefault = false;
            // The loop index is both the array index and the type code. For example, a stored type
            // of 5 ticks "I.Charge (bank 1)" and sets FoundDefaultValue to 5.
            for (short i = 0; i < TypeStringList.Length; i++)
            {
                // Default value
                if (UsedDecoder.UsedDevice.DataDump_Alarm3Type == i)
                {
                    // Reset on each pass so that only the row whose code equals the stored type is
                    // ticked.
                    VisibleDefault = true;
                    // If the stored type is outside 0 to 13, no row is ticked and
                    // FoundDefaultValue stays 0, so the list scrolls to "Off".
                    FoundDefaultValue = i;
                }
                else
                {
                    VisibleDefault = false;
                }
                // The cast to UInt16 becomes the row's FunctionValue, which the tap handler
                // compares with DataDump_Alarm3Type and writes back to it.
                dataRange.Items.Add(new ValueAndVisible(TypeStringList[i], VisibleDefault, (UInt16)i, TypeCommentList[i]));
            }
            // ItemsSource must be set before ScrollTo, because ScrollTo looks for the item among
            // the bound rows.
            listView.ItemsSource = dataRange.Items;
            // ElementAt works by position, which matches the type code only while rows are added
            // in code order.
            listView.ScrollTo(dataRange.Items.ElementAt(FoundDefaultValue), ScrollToPosition.Center, false);
        }




        // Called when user presses the back button
        private void ReturnToPage(object sender, EventArgs e)
        {
            // The call is not awaited. Each selection was already written to the device when it
            // was tapped, so closing the page needs no save step.
            Navigation.PopAsync();
        }


        // A row in the listview has been selected by the user. 
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Find out which row was selected
            ValueAndVisible SelectedValue = e.Item as ValueAndVisible;
            // Update the visibility of the rows
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3Type != SelectedValue.FunctionValue)
            {
                // This runs only when the tapped type differs from the stored one, so tapping the
                // row that is already ticked changes nothing and does not set SetupChanged. If the
                // tapped item is not a ValueAndVisible, SelectedValue is null and the comparison
                // above throws.
                foreach (ValueAndVisible aVAndV in dataRange.Items)
                {
                    // Row that has been tapped, set it's value to true, so it gets a tick.
                    if (SelectedValue.StringValue == aVAndV.StringValue)
                    {
                        // Rows are matched by label. The labels are all different, so exactly one
                        // row ends up ticked.
                        aVAndV.isVisible = true;
                    }
                    else
                    {
                        // Clearing every other row moves the tick and does not add a second one.
                        aVAndV.isVisible = false;
                    }
                }
                // Update the value in the decoder, so it can be checked when going back
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3Type = SelectedValue.FunctionValue;

               // The per-type saved thresholds are copied into the single alarm 3 On/Off pair. For
               // example, tapping "T.High (bank 1)" gives code 8, which loads Alarm3THighOnValue
               // and Alarm3THighOffValue. Code 0 ("Off") has no case, so it leaves the On/Off
               // values as they were. After the switch, SetupChanged is set to 1 for any new type,
               // including "Off".
               switch(SelectedValue.FunctionValue)
                {
                    // Each case number must equal the position of its label in TypeStringList;
                    // reordering that array without changing these cases would load the wrong
                    // thresholds.
                    case 1:
                        // V.Low (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3VLowBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3VLowBank1OffValue;
                        break;
                    case 2:
                        // V.High (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3VHighBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3VHighBank1OffValue;
                        break;
                    // The comment for this type refers to bank 1, but it reads the SOC pair, which
                    // has no bank in its name.
                    case 3:
                        // SOC.Low (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3SOCLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3SOCLowOffValue;
                        break;
                    case 4:
                        // Time.Low (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3TimeLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3TimeLowOffValue;
                        break;
                    case 5:
                        // I.Charge (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3IChargeOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3IChargeOffValue;
                        break;
                    case 6:
                        // I.Discharge (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3IDischOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3IDischOffValue;
                        break;
                    case 7:
                        // T.Low (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3TLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3TLowOffValue;
                        break;
                    case 8:
                        // T.High (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3THighOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3THighOffValue;
                        break;
                    case 9:
                        // Midpoint (bank 1)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3MidpntOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3MidpntOffValue;
                        break;
                    // Banks 2 and 3 have voltage threshold pairs separate from the bank 1 pairs
                    // used in cases 1 and 2.
                    case 10:
                        // V.Low (bank 2)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3VLowBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3VLowBank2OffValue;
                        break;
                    case 11:
                        // V.High (bank 2)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3VHighBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3VHighBank2OffValue;
                        break;
                    case 12:
                        // Alarm 3, V.Low (bank 3)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3VLowBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3VLowBank3OffValue;
                        break;
                    // Code 13 is the last label in TypeStringList. A higher stored code would
                    // match no case, the same as "Off".
                    case 13:
                        // Alarm 3, V.High (Bank 3)
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = HomeScreenDecoder.UsedDevice.Alarm3VHighBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = HomeScreenDecoder.UsedDevice.Alarm3VHighBank3OffValue;
                        break;
                }

                // Set flag, so that it will get decoded again properly if the settings are read from the device
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
