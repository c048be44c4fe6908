/*
 * Shows a list of 27 auto-sync interval labels and lets the user pick one for the device held by
 * the given decoder. The device stores the chosen entry's list index, not a duration, in
 * DataDump_AutoSyncTime. The constructor marks the entry matching that index; a tap moves the
 * mark, writes the new index back and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAutoSyncTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Holds one entry per label, in the same order as values, so each entry's position equals
        /// its FunctionValue.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
       
        public ExpertModularAutoSyncTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int PosistionVar = 0;
            string [] values = new String[] { "0 sec.", "5 sec.", "10 sec.", "15 sec.",
                                        "30 sec.", "45 sec.", "1 min.", "1 min. 30 sec.", "2 min.",
                                        "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.",
                                        "4 min. 30 sec.", "5 min.", "6 min.", "7 min.", "8 min.", "9 min.",
                                        "10 min.", "15 min.", "20 min.", "25 min.", "30 min.", "40 min.",
                                        "50 min.", "1 hour" };
            bool isVisibleTest = false;
            // The bound 27 matches the length of values; a stored index outside 0–26 marks no
            // entry and leaves PosistionVar at 0, so the list scrolls to the first entry.
            for (short i = 0; i < 27; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_AutoSyncTime == i) { isVisibleTest = true; PosistionVar = i ; }
                else { isVisibleTest = false; }
                dataRange.Items.Add(new ValueAndVisible(values[i], isVisibleTest, (ushort)i));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo (dataRange.Items.ElementAt(PosistionVar), ScrollToPosition.MakeVisible, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tapped = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected changes nothing, so SetupChanged is
            // raised only on a real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_AutoSyncTime != tapped.FunctionValue) 
            { 
                foreach (ValueAndVisible userCell in dataRange.Items) 
                { 
                    // Matching is by label text, and every label in values is distinct, so exactly
                    // one entry stays marked.
                    if (tapped.StringValue == userCell.StringValue) 
                    { 
                        userCell.isVisible = true;
                    }
                    else 
                    { 
                        userCell.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_AutoSyncTime = tapped.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
