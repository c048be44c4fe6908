/*
 * Shows 29 choices for the bank-3 series cell count and lets a tap pick one. The constructor marks
 * and centres the entry that matches the device value held by the passed decoder. A tap on another
 * entry moves the mark, writes its code back to that device and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularBank3SeriesCellCountScreen : ContentPage
	{
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularBank3SeriesCellCountScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int ctrl = 0;
            // Each entry pairs i+2 with code i, so codes 0 to 28 pair with 2 to 30; for example,
            // code 5 pairs with 7.
            for (short i = 0; i < 29; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank3SeriesCellCount == i)
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i + 2), true, (ushort)i));
                    ctrl = i;
                }
                else dataRange.Items.Add(new ValueAndVisible((short)(i + 2), false, (ushort)i));
            }
            listView.ItemsSource = dataRange.Items;
            // If no code matches, ctrl stays 0 and the list scrolls to the first entry.
            listView.ScrollTo(dataRange.Items.ElementAt(ctrl), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3SeriesCellCount != item.FunctionValue)
            {
                foreach (var i in dataRange.Items)
                {
                    if (item.IntValue == i.IntValue) i.isVisible = true;
                    else i.isVisible = false;
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank3SeriesCellCount = item.FunctionValue;
                // Whatever the device value was, this flag is set to 1 on every real change.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }

    }
}
