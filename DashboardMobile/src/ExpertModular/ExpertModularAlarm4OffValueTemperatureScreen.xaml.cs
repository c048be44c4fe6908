/*
 * Lets the user pick the alarm 4 off temperature from a scrolling list and stores the choice on
 * the decoder's device. The constructor builds 71 entries for raw values 0 to 70 and marks the
 * device's current value. A tap moves that mark and writes the new raw value back.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OffValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm4OffValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // Offset stays 0 if the stored value is outside 0 to 70, so the list then opens at its
            // first entry.
            int Offset = 0;

            for (short Value = 0; Value < 71; Value++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OffValue == Value) 
                { 
                    // The shown value is the raw value minus 20, so raw 45 displays as 25 and the
                    // range shown runs from -20 to 50.
                    dataRange.Items.Add(new ValueAndVisible((short)(Value - 20), true, (ushort)Value));
                    Offset = Value;
                }
                else 
                { 
                    dataRange.Items.Add(new ValueAndVisible((short)(Value - 20), false, (ushort)Value));
                }
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(Offset), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible selectedValue = e.Item as ValueAndVisible;
            // Tapping the value already stored changes nothing, so SetupChanged is set only on a
            // real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue != selectedValue.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    if (selectedValue.IntValue == item.IntValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = selectedValue.FunctionValue;
                // The change is flagged with SetupChanged as well as written to
                // DataDump_Alarm4OffValue.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
