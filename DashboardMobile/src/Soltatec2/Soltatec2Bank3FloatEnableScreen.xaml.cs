/*
 * Lets the user choose whether bank 3 uses a float stage, storing the choice as code 2 or 3 on the
 * device held by the decoder passed in from the previous page. The constructor builds a two-row
 * list, marks the row matching the current code and scrolls to it. Tapping a different row moves
 * the mark, writes the new code to that shared device and flags the setup as changed. The back
 * handler only pops this page.
 */
#pragma warning disable XFOBS0001
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3FloatEnableScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// These rows are bound to listView, and isVisible marks the selected row.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2Bank3FloatEnableScreen(QuickLinkEncoderDecoder UsedDecoder) // Decoder is from the previous window. Use the same decoder to update
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // This stays 0 when the stored code is neither 2 nor 3, so the list then scrolls to
            // the first row with no row marked.
            int visibleListPosition = 0;

            String[] stringrange = new string[]
            {
                "No (2-Stage)",
                "Yes (3-Stage)"
            };

            bool FoundTheValue = false;
            for (short counter = 0; counter < 2; counter++)
            {
                // Row index 0 maps to code 2 and index 1 to code 3, so a stored 3 marks "Yes
                // (3-Stage)" and sets position 1.
                if (UsedDecoder.UsedDevice.DataDump_Bank3FloatEnable == (counter + 2)) // The number parameter may seems odd. The purpose is to match with the decoder scheme from Data Dump Table
                {
                    FoundTheValue = true;
                    visibleListPosition = counter;
                }
                else
                {
                    FoundTheValue = false;
                }
                
                dataRange.Items.Add(new ValueAndVisible(stringrange[counter], FoundTheValue, (ushort)(counter + 2)));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(visibleListPosition), ScrollToPosition.Center, false);

        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tappedItem = (e.Item as ValueAndVisible);
            // Tapping the row that is already selected changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3FloatEnable != tappedItem.FunctionValue)
            {
                foreach (ValueAndVisible dr in dataRange.Items)
                {
                    // Rows are matched by label, so each label must stay distinct.
                    if (tappedItem.StringValue == dr.StringValue)
                    {
                        dr.isVisible = true;
                    }
                    else
                    {
                        dr.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank3FloatEnable = tappedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1; // Reset the Setup Hex Numbers      
            }

        }
    }
}
