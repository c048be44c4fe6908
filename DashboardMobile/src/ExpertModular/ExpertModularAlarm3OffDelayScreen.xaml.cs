/*
 * Shows a picker page of 27 off-delay choices for alarm 3, marks the one matching the device's
 * stored value, and writes a newly tapped choice back to the shared decoder's device. The
 * constructor builds and binds the list, then scrolls to the current choice; the tap handler moves
 * the mark and stores the value; the back handler pops the page.
 */
using System;
using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OffDelayScreen : ContentPage
    {
        /// <summary>
        /// Shared with the caller, so changes made here are seen through its UsedDevice.
        /// </summary>
        readonly QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm3OffDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            short SelectedIndex = 0;
            string[] TextValue = { "0 sec.", "5 sec.", "10 sec.", "15 sec.", "30 sec.", "45 sec.", "1 min.", "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min.", "6 min.", "7 min.", "8 min.", "9 min.", "10 min.", "15 min.", "20 min.", "25 min.", "30 min.", "40 min.", "50 min.", "1 hour" };
            bool tempvisible = false;
            // The stored delay is used as an index into TextValue; if it lies outside 0–26, no
            // item is marked and SelectedIndex stays 0, so the list scrolls to the top.
            for (short i = 0; i < 27; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm3OffDelay == i)
                {
                    tempvisible = true;
                    SelectedIndex = i;
                }
                else
                {
                    tempvisible = false;
                }
                // FunctionValue keeps the index, which is what a tap writes back.
                dataRange.Items.Add(new ValueAndVisible(TextValue[i], tempvisible, (ushort)i));

            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(SelectedIndex), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var option = e.Item as ValueAndVisible;
            // Tapping the already chosen item changes nothing, so SetupChanged stays untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffDelay != option.FunctionValue)
            {
                foreach (var Items in dataRange.Items)
                {
                    // Items are matched by display text; all texts differ, so exactly one item
                    // ends up marked.
                    if (option.StringValue == Items.StringValue)
                        Items.isVisible = true;
                    else
                        Items.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffDelay = option.FunctionValue;

                HomeScreenDecoder.UsedDevice.SetupChanged = 1;

            }
        }

        
    }
}
