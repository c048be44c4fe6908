/*
 * Builds a scrolling picker of 198 durations for the device's alarm 3 off value, marks the current
 * choice and writes a tapped choice back to the shared device object. The constructor fills
 * dataRange, where each item's FunctionValue equals its index, then scrolls to the stored value's
 * entry. A tap on a different entry moves the mark, stores the index and raises SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OffValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm3OffValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            this.HomeScreenDecoder = UsedDecoder;
            int ElemetToScroll = 0;
            string NewElement;
            bool NewVisible = false;

            // Indexes 0–58 become 1–59 minutes. From index 59 each step adds 10 minutes: i=59
            // gives "1 hour", i=60 gives "1 hour 10 min." and i=197 gives "24 hour".
            for (short i = 0; i < 198; i++)
            {
                // If the stored value is outside 0–197, no item is marked and the list scrolls to
                // the first entry.
                if (UsedDecoder.UsedDevice.DataDump_Alarm3OffValue == i)
                {
                    NewVisible = true;
                    ElemetToScroll = i;
                }
                else
                {
                    NewVisible = false;
                }
                if (i < 59)
                {
                    NewElement = (i + 1).ToString() + " min.";
                }
                else
                {
                    int Temp = i - 59;
                    int Temp2 = ((Temp / 6) + 1);
                    Temp = (Temp % 6) * 10;
                    NewElement = Temp2.ToString() + " hour";
                    if (Temp != 0)
                    {
                        NewElement = NewElement + " " + Temp.ToString() + " min.";
                    }
                }
                dataRange.Items.Add(new ValueAndVisible(NewElement, NewVisible, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(ElemetToScroll), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tItem = e.Item as ValueAndVisible;
            // Tapping the entry already stored changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue != tItem.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Labels are unique, so matching by label marks exactly the tapped entry.
                    if (tItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = tItem.FunctionValue;
                // The flag is set only after the new value is stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;

            }
        }
    }
}
