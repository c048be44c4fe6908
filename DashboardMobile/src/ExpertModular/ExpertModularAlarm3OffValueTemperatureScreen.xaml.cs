/*
 * Lets the user pick the alarm 3 off value as a temperature from a list of 71 entries. The
 * constructor builds the list, marks the device's stored raw value as selected and scrolls to it.
 * Tapping a different entry moves the mark, writes its raw value to the shared device object and
 * flags the setup as changed.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OffValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm3OffValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int foundselectedPreselect = 0;
            // Each shown value is the raw value minus 20, so raw 0 shows -20 and raw 70 shows 50.
            for (short i = 0; i <= 70; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm3OffValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), true, (ushort)i));
                    // The raw value equals the list index, so it is reused as the scroll target.
                    // If nothing matches, the list scrolls to the first entry.
                    foundselectedPreselect = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), false, (ushort)i));
                }
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(foundselectedPreselect), ScrollToPosition.Center, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible NewValuecell = e.Item as ValueAndVisible;
            // Tapping the value already stored changes nothing and does not raise SetupChanged.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue != NewValuecell.FunctionValue)
            {
                foreach (ValueAndVisible ModeItemInList in dataRange.Items)
                {
                    if (NewValuecell.IntValue == ModeItemInList.IntValue)
                        ModeItemInList.isVisible = true;
                    else
                        ModeItemInList.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = NewValuecell.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
