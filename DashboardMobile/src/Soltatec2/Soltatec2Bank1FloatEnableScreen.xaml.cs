/*
 * Presents two choices for the device's Bank 1 float-enable value and writes the tapped choice
 * back to the device held by the decoder passed in. The constructor builds the list, marks visible
 * the entry that matches the current value and scrolls to it. A tap on a different entry moves
 * that mark and flags the setup as changed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1FloatEnableScreen : ContentPage
    {
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        
        public Soltatec2Bank1FloatEnableScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int indexScroll=0;
            string[] ConfigList = {"No (2-Stage)", "Yes (3-Stage)"};
            bool isVisible = false;
            
            for(short i = 0; i < 2; i++)
            {
                // Entry i stands for the stored value i+2. A device value of 3 therefore marks
                // "Yes (3-Stage)" at index 1.
                if(UsedDecoder.UsedDevice.DataDump_Bank1FloatEnable == i+2)
                {
                    isVisible = true;
                    indexScroll = i;
                }
                else
                {
                    isVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(ConfigList[i], isVisible, (UInt16)(i+2)));
            }
            listView.ItemsSource = dataRange.Items;
            // If the value is neither 2 nor 3, no entry is marked and indexScroll stays 0, so the
            // list centres on the first entry.
            listView.ScrollTo(dataRange.Items.ElementAt(indexScroll), ScrollToPosition.Center, false);
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible item = e.Item as ValueAndVisible;
            // Tapping the entry that already matches does nothing, so SetupChanged is set only on
            // a real change.
            if(HomeScreenDecoder.UsedDevice.DataDump_Bank1FloatEnable != item.FunctionValue)
            {
                foreach (ValueAndVisible checklist in dataRange.Items)
                {
                    if(item.StringValue == checklist.StringValue)
                    {
                        checklist.isVisible = true;
                    }
                    else
                    {
                        checklist.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank1FloatEnable = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
