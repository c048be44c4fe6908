/*
 * Lets the user pick a device alarm value from 0 to 99, keeping the stored value marked in a list.
 * The constructor builds the rows, marks the one equal to the device's DataDump_Alarm2OnValue and
 * scrolls to it. A tap moves the mark, writes the new value into the shared decoder's device and
 * sets SetupChanged to 1. ReturnToPage pops this page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OnValueSoCScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm2OnValueSoCScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            this.HomeScreenDecoder = UsedDecoder;

            // If the stored value is outside 0 to 99, ValueIndex stays 0 and the list scrolls to
            // the first row.
            int ValueIndex = 0;
            for (short i = 0; i < 100; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2OnValue == i)
                {
                    // Each row uses i as both its shown value and its function value, so a stored
                    // 40 marks the 41st row.
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
                    ValueIndex = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
                }
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(ValueIndex), ScrollToPosition.Center, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync(); 
        }
        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var tappedItem = e.Item as ValueAndVisible;
            // Tapping the row that is already stored changes nothing and leaves SetupChanged as it
            // was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue != tappedItem.FunctionValue)
            {
                // Rows are matched by IntValue, so only the tapped row stays marked.
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    if (tappedItem.IntValue == item.IntValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = tappedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
