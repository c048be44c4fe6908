/*
 * Offers the 198 selectable times for the alarm 1 on value as a scrollable list. The device's
 * current setting is marked and scrolled into view, and tapping a different entry stores its index
 * on the shared device. Both methods work on the same items in dataRange, and the decoder object
 * passed in is kept so the tap handler writes to the device the constructor read from.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OnValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm1OnValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int row = 0;
            string TimeSet;
            bool isVisible = false;

            // Each index is both the stored value and the list position, so a current value of 42
            // marks and scrolls to the 43rd entry. If the value is above 197, row stays 0 and no
            // entry is marked.
            for (short index = 0; index < 198; index++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OnValue == index)
                {
                    isVisible = true;
                    row = index;
                }
                else
                {
                    isVisible = false;
                }

                if(index < 59)
                {
                    TimeSet = (index + 1).ToString() + " min.";
                }
                else
                {
                    // Past one hour the steps are 10 minutes, and the variable named minutes holds
                    // the hour count. For example, index 59 gives "1 hour", 60 gives "1 hour 10
                    // min.", 65 gives "2 hour" and 197 gives "24 hour".
                    int hours = index - 59;
                    int minutes = 1 + (hours / 6);
                    hours = (hours % 6) * 10;
                    TimeSet = minutes.ToString() + " hour";

                    if(hours != 0)
                    {
                        TimeSet = TimeSet + " " + hours.ToString() + " min.";
                    }
                }

                dataRange.Items.Add(new ValueAndVisible(TimeSet, isVisible, Convert.ToUInt16(index)));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(row), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is ValueAndVisible item)
            {
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue != item.FunctionValue) //Wenn anders, dann überschreiben!
                {
                    // The labels are all distinct, so matching on StringValue marks exactly the
                    // tapped entry.
                    foreach (ValueAndVisible entry in dataRange.Items)
                    {
                        if (item.StringValue == entry.StringValue)
                        {
                            entry.isVisible = true;
                        }
                        else
                        {
                            entry.isVisible = false;
                        }
                    }

                    HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = item.FunctionValue;
                    // Tapping the entry that is already set skips this block, so the flag is only
                    // raised on a real change.
                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }
            }
        }
    }
}
