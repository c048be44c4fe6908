/*
 * Shows a two-entry Off/On list for the device's DataDump_BacklightAutoOn value, marking and
 * scrolling to the current entry. Tapping a different entry moves the mark, stores its value on
 * the device and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBacklightAutoOnScreen : ContentPage
    {
        /// <summary>
        /// Holds the caller's decoder; its UsedDevice is read at construction and written on tap.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Each item's list position equals its FunctionValue: 0 is "Off", 1 is "On".
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularBacklightAutoOnScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            int                     CurrentIndex = 0;
            string[]                TableOfString = { "Off", "On" };
            Boolean                 isVisible = false;

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // Loop 1
            for (ushort FieldOrdinal = 0; FieldOrdinal < 2; FieldOrdinal = (ushort)(FieldOrdinal + 1))
            {
                // If the stored value is neither 0 nor 1, no item is marked and CurrentIndex stays
                // 0, so the list scrolls to "Off".
                if (UsedDecoder.UsedDevice.DataDump_BacklightAutoOn == FieldOrdinal)
                {
                    isVisible = true; CurrentIndex = FieldOrdinal;
                }
                else
                    isVisible = false;
                dataRange.Items.Add(new ValueAndVisible(TableOfString[FieldOrdinal], isVisible, FieldOrdinal));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(CurrentIndex), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(System.Object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible SelectedItem = e.Item as ValueAndVisible;

            // Tapping the entry that already matches changes nothing, and SetupChanged is left as
            // it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_BacklightAutoOn != SelectedItem.FunctionValue)
            {
                foreach (ValueAndVisible Item in dataRange.Items)
                {
                    // Items are matched by label, which works because the two labels differ.
                    if (SelectedItem.StringValue == Item.StringValue)
                        Item.isVisible = true;
                    else
                        Item.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_BacklightAutoOn = SelectedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
