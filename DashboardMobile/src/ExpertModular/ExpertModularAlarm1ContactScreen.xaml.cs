/*
 * Lets the user choose the alarm 1 contact function from ten options: Off, Internal, and External
 * 1 to 8. The constructor builds the list, marks the device's current value as visible and scrolls
 * to it. Tapping a different row moves the mark, writes that row's index to the device and sets
 * the setup-changed flag. The back handler only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System.Runtime.CompilerServices;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1ContactScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm1ContactScreen(QuickLinkEncoderDecoder UsedDecoder)

        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int tempc = 0;

           
            // Each label's array index is the stored function value, so a stored 3 selects
            // "External 2".
            string[] functionNameArray = {"Off","Internal","External 1", "External 2", "External 3", "External 4", "External 5", "External 6", "External 7", "External 8" };
           
            bool tempb = false;
            // If the stored value is outside 0 to 9, no row is marked and tempc stays 0, so the
            // list scrolls to "Off".
            for (short i = 0; i < 10; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1Contact == i)
                {
                    tempb = true;
                    tempc = i;
                }
                
                else
                {
                    tempb = false;
                }
                dataRange.Items.Add(new ValueAndVisible(functionNameArray[i], tempb, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(tempc), ScrollToPosition.Center, false);
            

        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            var item = e.Item as ValueAndVisible;

            // Tapping the row that is already selected changes nothing on the device.
            if(HomeScreenDecoder.UsedDevice.DataDump_Alarm1Contact != item.FunctionValue)
            {
                

                foreach (ValueAndVisible data in dataRange.Items)
                {
                  
                    // Rows are matched by label text, which works because all ten labels differ.
                    if(item.StringValue == data.StringValue)
                    {
                        data.isVisible = true;
                    }
                    else
                    {
                        data.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm1Contact = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            

        }
    }
}
