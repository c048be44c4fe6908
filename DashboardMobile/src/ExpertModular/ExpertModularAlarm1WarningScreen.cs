/*
 * Lets the user pick the Alarm 1 warning mode (off, visible, or visible + audible) for the device
 * held by the shared decoder. The constructor builds one list row per mode, marks the row whose
 * number equals the device's current value, and scrolls to it. Tapping a different row moves the
 * mark, writes that row's number back to the device and sets SetupChanged to 1. The back handler
 * pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1WarningScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm1WarningScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Index stays 0 if the device value is outside 0–2, so the scroll falls back to the
            // "Off" row and no row is marked.
            int Index = 0;

            string[] WarningTypes = new String[3] { "Off", "Visible", "Visible + Audible" };

            bool isVisible = false;
            for (ushort j = 0; j < 3; j++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1Warning == j)
                {
                    isVisible = true;
                    Index = j;
                }
                else
                {
                    isVisible = false;
                }
                // The loop counter j is stored as FunctionValue, so a row's position and its
                // device value are the same number.
                dataRange.Items.Add(new ValueAndVisible(WarningTypes[j], isVisible, j));
            }
            listView.ItemsSource = dataRange.Items;
            // Scroll to the visible Index
            listView.ScrollTo(dataRange.Items.ElementAt(Index), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible pickedValue = e.Item as ValueAndVisible;
            // Tapping the mode that is already selected changes nothing, so SetupChanged is not
            // set.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1Warning != pickedValue.FunctionValue)
            {
                //Update is visible
                foreach (ValueAndVisible Value in dataRange.Items)
                {
                    if (pickedValue.StringValue == Value.StringValue)
                    {
                        Value.isVisible = true;
                    }
                    else
                    {
                        Value.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm1Warning = pickedValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
