/*
 * A Xamarin.Forms page offering 26 fixed delay choices from 0 minutes to 5 hours for the device's
 * DataDump_StopDelaySlow setting. The constructor pairs each value with a label, marks the row
 * matching the device's current value, binds the list and scrolls to that row. Tapping a different
 * row moves the mark, writes the new value to the device and sets SetupChanged to 1. The back
 * action pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCStopDelaySlowScreen : ContentPage
    {
        /// <summary>
        /// The decoder whose UsedDevice is read in the constructor and written when a row is
        /// tapped.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public SoltatecDCStopDelaySlowScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Values are in minutes and index-aligned with dataString. Both arrays must keep the
            // same order and 26 entries, because the loop reads the same index from each.
            UInt16[] dataValue =
            {
                0,//0 min
                1,//1 min
                2,//2 min
                3,//3 min
                4,//4 min
                5,//5 min
                6,//6 min
                7,//7 min
                8,//8 min
                9,//9 min
                10,//10 min
                15,//15 min
                20,//20 min
                25,//25 min
                30,//30 min
                40,//40 min
                50,//50 min
                60,//1 hour
                90,//1 hour 30 min
                120,//2 hours
                150,//2 hours 30 min
                180,//3 hours
                210,//3 hours 30 min
                240,//4 hours
                270,//4 hours 30 min
                300 //5 hours
            };
            string[] dataString =
            {
                "0 min.",//0 min
                "1 min.",//1 min
                "2 min.",//2 min
                "3 min.",//3 min
                "4 min.",//4 min
                "5 min.",//5 min
                "6 min.",//6 min
                "7 min.",//7 min
                "8 min.",//8 min
                "9 min.",//9 min
                "10 min.",//10 min
                "15 min.",//15 min
                "20 min.",//20 min
                "25 min.",//25 min
                "30 min.",//30 min
                "40 min.",//40 min
                "50 min.",//50 min
                "1 hour",//1 hour
                "1 hour 30 min.",//1 hour 30 min
                "2 hours",//2 hours
                "2 hours 30 min.",//2 hours 30 min
                "3 hours",//3 hours
                "3 hours 30 min.",//3 hours 30 min
                "4 hours",//4 hours
                "4 hours 30 min.",//4 hours 30 min
                "5 hours"//5 hours
            };

            // If the stored value matches no entry, for example 45, no row is marked and saveItem
            // stays 0, so the list scrolls to "0 min.".
            Int32 saveItem = 0;
            bool visible = false;
            // The bound 26 is fixed rather than taken from the arrays. It must equal their length,
            // or entries are dropped or an IndexOutOfRangeException is thrown.
            for (Int16 Loop = 0; Loop < 26; Loop++) //0 - 25 !! pay attention here
            {
                if (UsedDecoder.UsedDevice.DataDump_StopDelaySlow == dataValue[Loop])
                {
                    visible = true;
                    saveItem = Loop;
                }
                else
                {
                    visible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(dataString[Loop], visible, dataValue[Loop]));
            }
            listView.ItemsSource = dataRange.Items;
            // Centers the marked row without animation.
            listView.ScrollTo(dataRange.Items.ElementAt(saveItem), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            // The navigation task is started but not awaited.
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var valueAndVisibles = e.Item as ValueAndVisible;

            // Tapping the value already stored changes nothing, so SetupChanged is not raised.
            if (HomeScreenDecoder.UsedDevice.DataDump_StopDelaySlow != valueAndVisibles.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Rows are matched by label rather than by value. Since every label is unique,
                    // exactly one row ends up marked.
                    if (valueAndVisibles.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_StopDelaySlow = (UInt16)valueAndVisibles.FunctionValue;
                // Flags the device's setup as changed after the new value is stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
