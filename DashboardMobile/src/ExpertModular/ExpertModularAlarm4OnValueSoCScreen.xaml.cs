/*
 * Lets the user pick the device's DataDump_Alarm4OnValue from the whole numbers 0 to 99. The
 * constructor builds the list with only the current value flagged visible and scrolls it into
 * view. Tapping a different entry moves the flag, writes the value back to the shared device and
 * sets SetupChanged to 1.
 */
namespace Dashboard_Mobile.ExpertModular
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    using System.Linq;
    using SkiaSharp;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OnValueSoCScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder = null;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm4OnValueSoCScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored value is outside 0 to 99, so no item is flagged and the list
            // scrolls to the first entry.
            int selectedIndex = 0;

            for (short i = 0; i < 100; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OnValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (UInt16)i));
                    // Items are added in order of i, so i is also this item's list index.
                    selectedIndex = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (UInt16)i));
                }
            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(selectedIndex), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Tapping the already stored value does nothing, leaving SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue != (e.Item as ValueAndVisible).FunctionValue)
            {
                foreach (ValueAndVisible value in dataRange.Items)
                {
                    // Only entries with the tapped IntValue stay flagged.
                    if((e.Item as ValueAndVisible).IntValue == value.IntValue)
                    {
                        value.isVisible = true;
                    }
                    else
                    {
                        value.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = (e.Item as ValueAndVisible).FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
