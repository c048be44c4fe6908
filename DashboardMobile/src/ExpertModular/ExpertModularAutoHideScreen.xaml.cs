/*
 * A settings page that lists fifteen auto-hide delay choices, marks the device's current one, and
 * writes a tapped choice back to the device held by the decoder passed in. The constructor builds
 * one row per label, with the label's index as the row's value, binds the rows to the list and
 * scrolls to the marked row. Tapping a different row moves the mark and flags the setup as
 * changed.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dashboard_Mobile.ExpertModular;

using System.Runtime.CompilerServices;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAutoHideScreen : ContentPage 
    {
        /// <summary>
        /// Kept so the tap handler writes to the same device state the constructor read.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;       
      
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAutoHideScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 if the stored parameter matches no index, so the list then scrolls to the
            // first row, "Off".
            int indexSelected = 0;

            String[] AutoHideText = { "Off", "5 sec."
                        , "10 sec."
                        , "15 sec."
                        , "30 sec."
                        , "45 sec."
                        , "1 min."
                        , "1 min. 30 sec."
                        , "2 min."
                        , "2 min. 30 sec."
                        , "3 min."
                        , "3 min. 30 sec."
                        , "4 min."
                        , "4 min. 30 sec."
                        , "5 min."
                        };

            bool isMenuSelected = false;

            // The bound 15 equals the label count, and idx serves as both label position and
            // stored value, e.g. idx 6 gives "1 min." with value 6.
            for (short idx = 0; idx < 15; idx++)
            {
                if (UsedDecoder.UsedDevice.DataDump_AutoHideParameter == idx)
                {
                    isMenuSelected = true;
                    indexSelected = idx;
                }
                else
                {
                    isMenuSelected = false;
                }



                dataRange.Items.Add(new ValueAndVisible(AutoHideText[idx], isMenuSelected, (ushort)idx));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(indexSelected), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible SelectedValue = e.Item as ValueAndVisible;

            // Tapping the choice already stored changes nothing and does not flag the setup.
            if (HomeScreenDecoder.UsedDevice.DataDump_AutoHideParameter != SelectedValue.FunctionValue)
            {
                foreach (ValueAndVisible Value in dataRange.Items)
                {
                    // Rows are matched by label text, and the labels are distinct, so exactly one
                    // row ends up marked.
                    if (SelectedValue.StringValue == Value.StringValue)
                    {
                        Value.isVisible = true;
                    }
                    else
                    {
                        Value.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_AutoHideParameter = SelectedValue.FunctionValue;
                // Set after the new value is stored, marking the setup as changed.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            
        }

    }
}
