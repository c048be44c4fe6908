/*
 * Shows a picker of 198 alarm-3 on-time choices, from 1 minute to 24 hours, and writes the tapped
 * one into the device held by the shared decoder. The constructor builds the list and marks and
 * centres the entry matching the device's current value. Tapping a different entry moves the mark,
 * stores its index and flags the setup as changed. The return handler only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OnValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm3OnValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Stays 0 when no index matches the stored value (198 or more), so the list then
            // scrolls to the first entry with nothing marked.
            int VisibleItem = 0;
            string DisplayString;
            bool DisplayVisible;

            for (short ItemInList = 0; ItemInList < 198; ItemInList++)
            {

                if (UsedDecoder.UsedDevice.DataDump_Alarm3OnValue == ItemInList)
                {
                    DisplayVisible = true;
                    VisibleItem = ItemInList;
                }
                else
                {
                    DisplayVisible = false;
                }

                if (ItemInList < 59)
                {
                    DisplayString = (ItemInList + 1).ToString() + " min.";
                }
                else
                {
                    // From index 59 on, each step adds ten minutes past one hour: index 60 gives
                    // Minutes 1 and Hour 1, then Minutes 10, so "1 hour 10 min."; index 197 gives
                    // "24 hour".
                    int Minutes = ItemInList - 59;
                    int Hour = 1 + Minutes / 6;
                    Minutes = (Minutes % 6) * 10;
                    DisplayString = Hour.ToString() + " hour";

                    if (Minutes != 0)
                    {
                        DisplayString += " " + Minutes.ToString() + " min.";

                    }
                }

                dataRange.Items.Add(new ValueAndVisible(DisplayString, DisplayVisible, (ushort)ItemInList));


            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(VisibleItem), ScrollToPosition.Center, false);

        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item as ValueAndVisible != null)
            {
                ValueAndVisible tappedItem = (ValueAndVisible)e.Item;
                // Re-tapping the stored value does nothing, so SetupChanged is raised only on a
                // real change.
                if ((HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue != tappedItem.FunctionValue))
                {
                    foreach (var items in dataRange.Items)
                    {
                        // Each index gets a distinct label, so matching on text marks just the
                        // tapped entry.
                        if (tappedItem.StringValue == items.StringValue)
                        {
                            items.isVisible = true;
                        }
                        else
                        {
                            items.isVisible = false;
                        }
                    }

                    HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = tappedItem.FunctionValue;
                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }
            }
        }


    }
}
