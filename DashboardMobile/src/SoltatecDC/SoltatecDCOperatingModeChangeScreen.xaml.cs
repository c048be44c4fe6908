/*
 * Lists two operating modes (Standby = 0, On = 10), marks the one matching the device's current
 * mode, and lets a tap ask the device to switch. The constructor builds the list items from two
 * parallel lists of values and labels. The tap handler checks the device state, starts the change
 * through the decoder passed in, and waits on the device's completion flag. Only on success does
 * it move the visible mark to the tapped mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCOperatingModeChangeScreen : ContentPage
    {
        /// <summary>
        /// Passed in by the opening screen; its UsedDevice supplies the current mode, the state and
        /// the completion flag read and written here.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();


        public SoltatecDCOperatingModeChangeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            this.HomeScreenDecoder = UsedDecoder;
            // Stays 0 when no value matches the device mode, so the list then scrolls to Standby.
            int index = 0;
            List<ushort> listOfValues = new List<ushort>();
            List<string> stringList = new List<string>();


            // Values and labels pair by position, so any added mode needs an entry in both lists.
            listOfValues.AddRange(new ushort[] { 0,10});
            stringList.AddRange(new String[] { "Standby", "On" });
            bool valueOnOff = false;
            for (short i = 0; i < listOfValues.Count; i++)
            {

                // For example, a device mode of 10 marks "On" as visible and sets index to 1.
                if (UsedDecoder.UsedDevice.SOLRODOR_OperatingMode == listOfValues[i])
                {
                    valueOnOff = true;
                    index = i;
                }
                else
                {
                    valueOnOff = false;
                }
                dataRange.Items.Add(new ValueAndVisible(stringList[i], valueOnOff, listOfValues[i]));
            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(index), ScrollToPosition.Center, false);

        }





        /// <summary>
        /// Pops this page without awaiting the navigation task.
        /// </summary>
        private void ReturnToPage(object sender, EventArgs e)
        {

            this.Navigation.PopAsync();
        }

        async  void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            ValueAndVisible SelectedValue = e.Item as ValueAndVisible;
            // A change is attempted only in state 4; otherwise the alert shows and no flag is
            // touched.
            if (HomeScreenDecoder.UsedDevice.CurrentState == 4)
            {
                // Disabling the grid blocks further taps while a change is pending.
                OperatingModeGrid.IsEnabled = false;
                OperatingModeWaitWheel.IsRunning = true;
                OperatingModeWaitWheel.IsEnabled = true;
                // Resetting to 0 first makes the loop wait for this request, not a result left
                // from an earlier one.
                HomeScreenDecoder.UsedDevice.OperatingModeChangeCompleted = 0;
                HomeScreenDecoder.StartOperatingModeChange((byte)SelectedValue.FunctionValue);
                // Polls every 100 ms on the UI thread without blocking it until the completion flag
                // leaves 0; the decoder sets 3 if the device has not answered in about 2 s.
                while (HomeScreenDecoder.UsedDevice.OperatingModeChangeCompleted == 0)
                {
                    await System.Threading.Tasks.Task.Delay(100);
                }
                // Any value other than 1, including the timeout value 3, is a failure; the marks
                // stay unchanged.
                if (HomeScreenDecoder.UsedDevice.OperatingModeChangeCompleted != 1)
                {
                    await DisplayAlert("Failed to change operating mode", null, "Ok");
                    OperatingModeGrid.IsEnabled = true;
                    OperatingModeWaitWheel.IsRunning = false;
                    OperatingModeWaitWheel.IsEnabled = false;
                    return ;
                }
                // Matching by label moves the mark; the labels differ, so one item ends up
                // visible.
                foreach (ValueAndVisible NewValue in dataRange.Items)
                {
                    if (SelectedValue.StringValue == NewValue.StringValue)
                    {
                        NewValue.isVisible = true;
                    }
                    else
                    {
                        NewValue.isVisible = false;
                    }

                }
                OperatingModeGrid.IsEnabled = true;
                OperatingModeWaitWheel.IsRunning = false;
                OperatingModeWaitWheel.IsEnabled = false;
            }
            else
            {
                await DisplayAlert("Failed to change operating mode", null, "Ok");
            }
        }
    }
}
