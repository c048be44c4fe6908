/*
 * Lets the user pick the bank 1 series cell count for the device held by the shared decoder. The
 * constructor fills 29 rows showing counts 2 through 30, marks the row that matches the device's
 * stored value, and centers the list on it. Tapping a different row moves the mark, writes that
 * row's stored value to the device and sets its setup-changed flag.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank1SeriesCellCountScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularBank1SeriesCellCountScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int selectedIndex = 0;
            // Stored value i is shown as i+2, so a stored 0 shows 2 and a stored 28 shows 30.
            for (short i = 0; i < 29; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank1SeriesCellCount == i)
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i+2), true, (ushort)i));
                    // If the stored value is outside 0 to 28, no row is marked and the list
                    // scrolls to the first row.
                    selectedIndex = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i+2), false, (ushort)i));
                }
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(selectedIndex), ScrollToPosition.Center, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var slctedTapped = e.Item as ValueAndVisible;
            // Tapping the row that is already set changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1SeriesCellCount != slctedTapped.FunctionValue)
            {
                foreach (ValueAndVisible singleitem in dataRange.Items)
                {
                    // Each row has a different displayed value, so exactly one row stays marked.
                    if (slctedTapped.IntValue == singleitem.IntValue)
                    {
                        singleitem.isVisible = true;
                    }
                    else
                    {
                        singleitem.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank1SeriesCellCount = slctedTapped.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;

            }
        }
    }
}
