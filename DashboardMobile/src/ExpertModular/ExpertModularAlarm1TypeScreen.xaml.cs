/*
 * Lets the user pick which quantity alarm 1 on the device watches, showing one tappable row per
 * alarm type and recording the choice on the shared device object. The constructor builds the rows
 * from two parallel arrays indexed by alarm type value. It marks the row matching the device's
 * current type and scrolls that row into view. Tapping a different row moves the mark to it,
 * stores the new type, loads that type's kept On and Off thresholds into the alarm 1 working
 * values, and raises the device's SetupChanged flag. The back handler pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1TypeScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler can reach the same device object the caller passed in; every
        /// change on this page is written straight onto its UsedDevice.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Rows bound to the list view. Each row's isVisible flag marks the currently chosen type,
        /// and the tap handler updates these same row objects in place.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        /// <summary>
        /// Needs a decoder whose UsedDevice already holds the current alarm 1 type, since the
        /// initial mark and scroll position are read from it.
        /// </summary>
        public ExpertModularAlarm1TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0, the first row, when the device's current type matches no generated row, so
            // the scroll below still has a target.
            int Index = 0;

            // Display names indexed by alarm type value: entry i labels the row whose
            // FunctionValue is i, so the order must follow the enum. The tap handler matches rows
            // by this name, so the names must stay distinct.
            string[] EnumNames = { "Off", "V.Low (bank 1)", "V.High (bank 1)", "SOC.Low (bank 1)", "Time.Low (bank 1)",
                                 "I.Charge (bank 1)", "I.Discharge (bank 1)", "T.Low (bank 1)", "T.High (bank 1)", "Midpoint (bank 1)",
                                 "V.Low (bank 2)", "V.High (bank 2)", "V.Low (bank 3)", "V.High (Bank 3)"};

            // Help text for each type, in the same order as EnumNames. The bank 2 and bank 3
            // entries reuse the bank 1 wording.
            string[] Commentary = { "Alarm not used.\n",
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
                "High battery voltage. When the voltage rises above the On value, the associated alarm will be activated. When the voltage falls below the Off value, this alarm will be deactivated again.\n"};

            bool valueVisibility = false;

            // Adds one row per alarm type, from 0 up to but not including the enum's member-count
            // marker. The counter serves as the array index and as the row's FunctionValue.
            for (short i = 0; i < (short)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE__NUM_MEMBERS; i++)
            {
                // Only the row equal to the stored type gets isVisible true. For example, a stored
                // type of 3 marks the SOC.Low (bank 1) row and sets Index to 3 for the scroll
                // below.
                if (UsedDecoder.UsedDevice.DataDump_Alarm1Type == i)
                {
                    valueVisibility = true;
                    Index = i;
                }
                else
                {
                    valueVisibility = false;
                }
                dataRange.Items.Add(new ValueAndVisible(EnumNames[i], valueVisibility, (ushort)i, Commentary[i]));
            }

            listView.ItemsSource = dataRange.Items;
            // Centres the marked row without animation. Index is a position in Items, and it
            // equals the type value because rows were added in value order.
            listView.ScrollTo(dataRange.Items.ElementAt(Index), ScrollToPosition.Center, false);
        }

        /// <summary>
        /// Back handler that pops this page off the navigation stack without awaiting the pop.
        /// </summary>
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// Applies a newly tapped alarm 1 type. Tapping the row that is already selected changes
        /// nothing, so SetupChanged is raised only on a real change.
        /// </summary>
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tappedItem = e.Item as ValueAndVisible;

            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1Type != tappedItem.FunctionValue)
            {
                // Moves the mark so that the tapped row, found by display name, becomes visible
                // and every other row is cleared.
                foreach (ValueAndVisible setting in dataRange.Items)
                {
                    if (tappedItem.StringValue == setting.StringValue)
                    {
                        setting.isVisible = true;
                    }
                    else
                    {
                        setting.isVisible = false;
                    }
                }

                // Stores the raw type value, which equals the row's position set up in the
                // constructor.
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1Type = tappedItem.FunctionValue;

                // Copies the stored On and Off thresholds for the chosen type into the alarm 1
                // working values. For example, choosing T.High (bank 1) copies Alarm1THighOnValue
                // and Alarm1THighOffValue. A type value with no case here leaves both working
                // values unchanged.
                switch (tappedItem.FunctionValue)
                {
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_V_LOW_BANK1:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1VLowBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1VLowBank1OffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_V_HIGH_BANK1:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1VHighBank1OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1VHighBank1OffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_SOC_LOW:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1SOCLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1SOCLowOffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_TIME_LOW:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1TimeLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1TimeLowOffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_I_CHARGE:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1IChargeOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1IChargeOffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_I_DISCH:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1IDischOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1IDischOffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_T_LOW:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1TLowOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1TLowOffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_T_HIGH:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1THighOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1THighOffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_MIDPNT:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1MidpntOnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1MidpntOffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_V_LOW_BANK2:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1VLowBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1VLowBank2OffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_V_HIGH_BANK2:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1VHighBank2OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1VHighBank2OffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_V_LOW_BANK3:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1VLowBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1VLowBank3OffValue;
                        break;
                    case (ushort)ExOmnibusAlarmTypeEnum_t.EM_ALRM_TYPE_V_HIGH_BANK3:
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = HomeScreenDecoder.UsedDevice.Alarm1VHighBank3OnValue;
                        HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = HomeScreenDecoder.UsedDevice.Alarm1VHighBank3OffValue;
                        break;
                }

                // Flags the device setup as modified. This runs only inside the changed-type
                // branch, after the type and both thresholds have been written.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }

    }
}
