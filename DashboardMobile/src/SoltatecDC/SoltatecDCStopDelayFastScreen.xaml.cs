/*
 * Lists the stop-delay-fast choices for the device held by the passed decoder and highlights the
 * one that matches its current setting. Tapping a different row moves the highlight, writes the
 * new value to that device and sets its SetupChanged flag to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCStopDelayFastScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler can write the chosen value back to the same device.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public SoltatecDCStopDelayFastScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            //Store Decoder So That it can be used in the Click Events
            HomeScreenDecoder = UsedDecoder;

            //Calculating the index in the Dictionary and its Value to Get Highlighted
            int ESCDataDictionaryIndex = 0;
            // Parallel arrays: the value at index i pairs with the label at index i, so 60 shows
            // as "1 min." and 90 as "1 min. 30 sec.".
            ushort[] StopDelayFastValue = new ushort[]{ 0, 1, 2, 3, 4, 5, 6,
                        7, 8, 9, 10, 15, 20, 25, 30, 40, 50, 60, 90, 120, 150, 180, 210, 240, 270, 300};
            string[] StopDelayFastString = new string[]{ "0 sec.", "1 sec.", "2 sec.", "3 sec.", "4 sec.", "5 sec.", "6 sec.",
                        "7 sec.", "8 sec.", "9 sec.", "10 sec.", "15 sec.", "20 sec.", "25 sec.", "30 sec.", "40 sec.", "50 sec.",
                        "1 min.", "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min." };
            bool Enabler = false;

            // The bound of 26 must match the length of both arrays.
            for (short i = 0; i < 26 ; ++i)
            {
                
                // Only the row whose value equals the current setting is flagged; for example, a
                // stored value of 60 flags index 17.
                if (UsedDecoder.UsedDevice.DataDump_StopDelayFast == StopDelayFastValue[i])
                {
                    Enabler = true;
                    ESCDataDictionaryIndex = i; 
                }
                else
                {
                    Enabler = false;
                }

                dataRange.Items.Add(new ValueAndVisible(StopDelayFastString[i], Enabler, StopDelayFastValue[i]));
            }

            listView.ItemsSource = dataRange.Items;
            // If no value matched, the index stays 0, so the list scrolls to "0 sec." with no row
            // highlighted.
            listView.ScrollTo(dataRange.Items.ElementAt(ESCDataDictionaryIndex), position: ScrollToPosition.Center, animated: false);
        }

        private void ReturnToPage(System.Object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(System.Object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible SelectedValue = e.Item as ValueAndVisible;

            // Tapping the value already stored changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_StopDelayFast != SelectedValue.FunctionValue)
            {
                foreach(ValueAndVisible Values in dataRange.Items)
                {
                    // Rows are matched by label, and each label is unique, so exactly one row
                    // stays visible.
                    if(SelectedValue.StringValue == Values.StringValue)
                    {
                        Values.isVisible = true;
                    }
                    else
                    {
                        Values.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_StopDelayFast = SelectedValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
