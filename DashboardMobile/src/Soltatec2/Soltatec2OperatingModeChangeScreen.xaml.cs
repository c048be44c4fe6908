/*
 * Shows the device's operating modes as a list with the current one marked, and switches mode when
 * an item is tapped. The constructor builds matching lists of mode values and labels from the
 * device data held by the decoder, fills dataRange and scrolls to the active mode. A tap only goes
 * ahead when the device's CurrentState is 4. The handler locks the page, asks the decoder to
 * change mode, waits for OperatingModeChangeCompleted to change, then moves the mark or reports
 * failure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2OperatingModeChangeScreen : ContentPage
    {
        /// <summary>
        /// Supplied by the caller; its UsedDevice provides firmware version, operating mode, state
        /// and the completion flag used throughout this page.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2OperatingModeChangeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the current mode matches no entry, so the list scrolls to the first
            // item; for example, firmware 10000 with mode 11 gives values 0, 10, 11 and index 2.
            int IndexOfSelection = 0;
            System.Collections.Generic.List<ushort> usValue = new System.Collections.Generic.List<ushort>();
            System.Collections.Generic.List<string> szString = new System.Collections.Generic.List<string>();
            // Standby (value 0) is listed only when SOLRODOR_FirmwareVersion is above 9999.
            if (UsedDecoder.UsedDevice.SOLRODOR_FirmwareVersion>9999)
            {
                usValue.Add(0);
                szString.Add("Standby");
            }
            // usValue and szString are parallel lists: the label at each index names the value at
            // the same index.
            usValue.AddRange(new ushort[] { 10, 11 });
            szString.AddRange(new string[] { "On", "Night Mode" });

            bool isVisible = false;
            for(short i=0;i < usValue.Count;i++)
            {
                if(UsedDecoder.UsedDevice.SOLRODOR_OperatingMode == usValue[i])
                {
                    isVisible = true;
                    IndexOfSelection = i;
                }
                else
                {
                    isVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(szString[i], isVisible, usValue[i]));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(IndexOfSelection), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        async void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible SelectedValue = e.Item as ValueAndVisible;

            // In any other state the alert is shown without touching the grid or the wait wheel.
            if (HomeScreenDecoder.UsedDevice.CurrentState == 4)
            {
                // Disabling the grid stops further taps while the loop below waits, so a second
                // change cannot start.
                OperatingModeGrid.IsEnabled = false;
                OperatingModeWaitWheel.IsRunning = true;
                OperatingModeWaitWheel.IsEnabled = true;

                // Clearing the flag first keeps a result left over from an earlier change from
                // ending the wait at once.
                HomeScreenDecoder.UsedDevice.OperatingModeChangeCompleted = 0;
                HomeScreenDecoder.StartOperatingModeChange((byte)(SelectedValue.FunctionValue));

                // OperatingModeChangeCompleted is set to 0 before starting, so this loop polls
                // every 100 ms until the decoder writes a result; it writes 3 if the device has not
                // answered in about 2 s.
                while (HomeScreenDecoder.UsedDevice.OperatingModeChangeCompleted == 0)
                {
                    await Task.Delay(100);
                }
                // Any result other than 1 counts as failure, and the marks keep showing the
                // previous mode.
                if (HomeScreenDecoder.UsedDevice.OperatingModeChangeCompleted != 1)
                {
                    await DisplayAlert("Failed to change operating mode", null, "Ok");
                    OperatingModeGrid.IsEnabled = true;
                    OperatingModeWaitWheel.IsRunning = false;
                    OperatingModeWaitWheel.IsEnabled = false;
                    return;
                }
                // Items are matched by label, and the labels are distinct, so only the tapped mode
                // stays marked.
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    if (SelectedValue.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                OperatingModeGrid.IsEnabled = true;
                OperatingModeWaitWheel.IsRunning = false;
                OperatingModeWaitWheel.IsEnabled = false;
            }
            else
            {
                await DisplayAlert("Failed to change operating mode", null, "Ok");
                return;
            }
        }
    }

}
