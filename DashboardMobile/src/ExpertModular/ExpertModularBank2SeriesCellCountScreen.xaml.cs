/*
 * Lets the user pick the Bank 2 series cell count from a list and writes the choice to the
 * decoder's device. The constructor adds 29 entries, each built from a displayed number i + 2, a
 * visibility flag and the device value i. Only the entry matching the device's current value is
 * flagged visible, and the list scrolls to it. A tap on a different entry moves the flag, stores
 * that entry's FunctionValue on the device and marks the setup as changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank2SeriesCellCountScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        
        //constructor
        public ExpertModularBank2SeriesCellCountScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // If the stored value is outside 0 to 28, no entry is flagged and temp stays 0, so the
            // list scrolls to the first entry.
            int temp = 0;
            for (short i = 0; i < 29; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank2SeriesCellCount == i)
                {
                    // For example, a stored value of 4 gives the entry built from 6, true and 4.
                    dataRange.Items.Add(new ValueAndVisible((short)(i + 2), true, (ushort)i));
                    temp = i;
                }
                else
                    dataRange.Items.Add(new ValueAndVisible((short)(i + 2), false, (ushort)i));
            }
            
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(temp), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        //List tapped operation, inform the HomeScreenDecoder
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible item = e.Item as ValueAndVisible;

            //rechange list visibilty
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2SeriesCellCount != item.FunctionValue)
            {
                foreach (ValueAndVisible obj in dataRange.Items)
                {
                    if (item.IntValue == obj.IntValue)
                        obj.isVisible = true;
                    else
                        obj.isVisible = false;
                }

                //set value
                HomeScreenDecoder.UsedDevice.DataDump_Bank2SeriesCellCount = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;   //mark the setup as changed
            }

        }
    }
}
