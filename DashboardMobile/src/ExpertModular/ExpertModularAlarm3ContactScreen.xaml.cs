/*
 * Shows a list of ten choices for the device's Alarm 3 contact and writes the chosen one back to
 * the shared decoder's device. The constructor builds the items, marks the one matching the stored
 * value and scrolls to it. A tap then moves that mark, stores the new value and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3ContactScreen : ContentPage


    {

        QuickLinkEncoderDecoder HomeScreenDecoder;


        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm3ContactScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int buttonPressed = 0;

            string[] Alarm2ResetN = { "Off", "Internal", "External 1", "External 2", "External 3", "External 4", "External 5", "External 6", "External 7", "External 8" };
            bool isIconVisible = false;

            for (short Number = 0; Number < 10; Number++)
            {
                // A stored value of 3 marks "External 2". A value outside 0–9 marks nothing and
                // leaves buttonPressed at 0, so the list scrolls to "Off".
                if (UsedDecoder.UsedDevice.DataDump_Alarm3Contact == Number)
                {
                    isIconVisible = true;
                    buttonPressed = Number;
                }
                else
                {
                    isIconVisible = false;
                }
                // The item's value equals its index, so each list position and its stored number
                // match.
                dataRange.Items.Add(new ValueAndVisible(Alarm2ResetN[Number], isIconVisible, (ushort)Number));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(buttonPressed), ScrollToPosition.MakeVisible, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tappedItem = e.Item as ValueAndVisible;

            // Tapping the item that is already selected changes nothing and leaves SetupChanged as
            // it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3Contact != tappedItem.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Labels are unique, so only the tapped row keeps its icon.
                    if (tappedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3Contact = (ushort)tappedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
