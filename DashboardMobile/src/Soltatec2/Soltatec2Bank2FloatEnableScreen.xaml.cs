/*
 * Shows a two-option list for the device's Bank2FloatEnable setting, where option values are 2 and
 * 3, with the matching option marked. Tapping a different option moves the mark, writes its value
 * to the shared device object and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2FloatEnableScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank2FloatEnableScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int itemsSelected = 0;
            string[] TempString = { "No (2-Stage)", "Yes (3-Stage)" };
            bool useValue;
            for (short i = 0; i < 2; i++)
            {
                // Option i is stored as i + 2, so a stored 3 marks "Yes (3-Stage)" at index 1; any
                // other stored value marks nothing and scrolling falls back to index 0.
                if (UsedDecoder.UsedDevice.DataDump_Bank2FloatEnable == i + 2)
                {
                    useValue = true;
                    itemsSelected = i;
                }
                else
                {
                    useValue = false;
                }
                dataRange.Items.Add(new ValueAndVisible(TempString[i], useValue, (ushort)(i + 2)));
            }
            listView.ItemsSource = dataRange.Items;
            // Scrolls without animation so the marked option is visible when the page opens.
            listView.ScrollTo(dataRange.Items.ElementAt(itemsSelected), ScrollToPosition.MakeVisible, false);

        }


        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();

        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
     
            ValueAndVisible selectedOption = e.Item as ValueAndVisible;
            // Tapping the already stored option changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2FloatEnable != selectedOption.FunctionValue)
            {
                foreach (ValueAndVisible input in dataRange.Items)
                {
                    // Options are matched by their display text, so exactly one stays marked.
                    if (selectedOption.StringValue == input.StringValue)
                    {
                        input.isVisible = true;
                    }
                    else
                    {
                        input.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2FloatEnable = selectedOption.FunctionValue;
                // Flags the device setup as changed.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;



            }
        }



    }
}
