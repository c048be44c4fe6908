/*
 * Presents the values 0 to 99 as a list for choosing the device's alarm 4 off value, with the
 * currently stored value marked and scrolled into view. Tapping a different value moves the mark
 * to it, writes it to the shared device object and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OffValueSoCScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler writes to the same device object the caller passed in.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm4OffValueSoCScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Stays 0 if the stored value lies outside 0 to 99, so the scroll then lands on the
            // first item.
            int row = 0;
            for (short i = 0; i < 100; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OffValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
                    row = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
                }
            }

            listView.ItemsSource = dataRange.Items;

            // Runs after ItemsSource is set; a stored value of 42 centres item 42 without
            // animation.
            listView.ScrollTo(dataRange.Items.ElementAt(row), ScrollToPosition.Center, false);
        }
        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible SelectedItem = e.Item as ValueAndVisible;
            // Tapping the value already stored changes nothing, so SetupChanged is not set again.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue != SelectedItem.FunctionValue)
            {
                // Leaves exactly the tapped item marked, matched by IntValue.
                foreach (ValueAndVisible Value in dataRange.Items)
                {
                    if (SelectedItem.IntValue == Value.IntValue)
                    {
                        Value.isVisible = true;
                    }
                    else
                    {
                        Value.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = SelectedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
