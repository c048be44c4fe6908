/*
 * Lets the user choose one of 25 fixed names for the device's third bank. The constructor builds
 * one list entry per name and marks the entry whose index equals the device's current
 * DataDump_Bank3Name, then centres the list on it. Tapping a different entry moves the mark to it,
 * writes its index back to the device and sets SetupChanged to 1. The back handler just pops the
 * page.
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
    public partial class ExpertModularBank3NameScreen : ContentPage
    {

        /// <summary>
        /// Supplied by the caller; its UsedDevice is both read for the current name and written
        /// when a new name is tapped.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        //0 = Bank1
        //1 = Bank2
        //2 = Bank3
        //3 = Main
        //4 = Aux
        //5 = Aux1
        //6 = Aux2
        //7 = Primary
        //8 = Secondary
        //9 = Start
        //10 = Service
        //11 = Accessory
        //12 = House
        //13 = Port
        //14 = Starboard
        //15 = Power
        //16 = Gen Start
        //17 = BowThruster
        //18 = Radio
        //19 = Vehicle
        //20 = Trailer
        //21 = Drive
        //22 = Brake
        //23 = Solar
        //24 = Other

        public ExpertModularBank3NameScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int indexScroll = 0;
            String[] stringBank = { "Bank 1", "Bank 2", "Bank 3", "Main", "Aux.", "Aux. 1", "Aux. 2", "Primary", "Secondary",
                "Start", "Service", "Accessory", "House", "Port", "Starboard", "Power", "Gen. Start", "Bowthruster",
                "Radio", "Vehicle", "Trailer", "Drive", "Brake", "Solar", "Other"};
            bool isVisible = false;

            // The loop index doubles as the stored name code, so stringBank must stay in the same
            // order as the code table above. If the device value lies outside 0–24, no entry is
            // marked and indexScroll stays 0, so the list opens at "Bank 1".
            for (short i = 0; i < 25; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank3Name == i)
                {
                    isVisible = true;
                    indexScroll = i;
                }
                else { isVisible = false; }

                dataRange.Items.Add(new ValueAndVisible(stringBank[i], isVisible, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;


            listView.ScrollTo(dataRange.Items.ElementAt(indexScroll), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible value = e.Item as ValueAndVisible;

            // Tapping the already-selected name changes nothing. Otherwise the mark is moved by
            // matching display strings, which picks out exactly one entry because all 25 names
            // differ.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3Name != value.FunctionValue)
            {
                foreach (ValueAndVisible helper in dataRange.Items)
                {
                    if (value.StringValue == helper.StringValue)
                    {
                        helper.isVisible = true;
                    }
                    else { helper.isVisible = false; }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank3Name = value.FunctionValue;
                // Marks the device setup as modified once the new code is stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;

            }

        }
    }
}
