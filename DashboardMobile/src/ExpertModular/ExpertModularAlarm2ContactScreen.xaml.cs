/*
 * Shows the ten Alarm 2 contact choices as a list, marks and scrolls to the one stored in the
 * device, and on a tap makes the tapped choice the only marked row. It then writes that choice's
 * number back to the device and sets its SetupChanged flag. ReturnToPage pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2ContactScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler can read and write the same device the page was built from.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm2ContactScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored value is outside 0 to 9, so the list then centres on "Off"
            // with no row marked.
            int correctIndex = 0;

            var arrayStringValues = new String[]
            {
                "Off",
                "Internal",
                "External 1",
                "External 2",
                "External 3",
                "External 4",
                "External 5",
                "External 6",
                "External 7",
                "External 8"
            };

            bool CheckChecked = false;
            // The loop index is both the label index and the stored function value, so a stored 3
            // marks "External 2".
            for (short l = 0; l < 10; l++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2Contact == l)
                {
                    CheckChecked = true;
                    correctIndex = l;
                }
                else
                {
                    CheckChecked = false;
                }

                dataRange.Items.Add(new ValueAndVisible(arrayStringValues[l], CheckChecked, (ushort)l));
            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(correctIndex), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible AVItem = e.Item as ValueAndVisible;

            // A tap on the already-stored choice changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2Contact != AVItem.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Rows are matched by label, which works because all ten labels differ.
                    if (AVItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm2Contact = AVItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
