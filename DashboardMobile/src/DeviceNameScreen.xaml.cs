/*
 * Lets the user rename the device held by a shared QuickLinkEncoderDecoder. The page opens showing
 * the device's current name. When the name is edited and the user confirms the alert, either
 * handler locks the grid and starts a wait wheel. It then asks the decoder to rename and polls the
 * device's NameChangeCompleted value until it leaves 0.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceNameScreen : ContentPage
    {

        /// <summary>
        /// Kept from the caller, so this page and the caller read and write the same UsedDevice,
        /// including its name and completion value.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public DeviceNameScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            DeviceNameBox.Text = UsedDecoder.UsedDevice.SOLRODOR_DeviceName;
        }

        async void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceName != DeviceNameBox.Text)
            {
                bool Change = await DisplayAlert("Confirm Change", "Are you sure you want to change the device name?", "Change", "Cancel");
                if (Change == true)
                {
                    DeviceNameGrid.IsEnabled = false;
                    DeviceNameWaitWheel.IsRunning = true;
                    DeviceNameWaitWheel.IsEnabled = true;
                    // Reset to 0 before starting, so the loop below waits for this rename's
                    // outcome rather than an earlier one; 1 is read as success, any other nonzero
                    // value as failure.
                    HomeScreenDecoder.UsedDevice.NameChangeCompleted = 0;
                    HomeScreenDecoder.StartDeviceNameChange(DeviceNameBox.Text);
                    while (HomeScreenDecoder.UsedDevice.NameChangeCompleted == 0)
                    {
                        await Task.Delay(100);
                    }
                    if (HomeScreenDecoder.UsedDevice.NameChangeCompleted != 1)
                    {
                        await DisplayAlert("Failed to change Device Name.", null, "Ok");
                    }
                }
            }
            // Reached on every path, so the page closes whether the name was unchanged, the change
            // cancelled, or the rename finished.
            await Navigation.PopAsync();
        }
        async void DeviceNameBox_Completed(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceName != DeviceNameBox.Text)
            {
                bool Change = await DisplayAlert("Confirm Change", "Are you sure you want to change the device name?", "Change", "Cancel");
                if (Change == true)
                {
                    DeviceNameGrid.IsEnabled = false;
                    DeviceNameWaitWheel.IsRunning = true;
                    DeviceNameWaitWheel.IsEnabled = true;
                    HomeScreenDecoder.UsedDevice.NameChangeCompleted = 0;
                    HomeScreenDecoder.StartDeviceNameChange(DeviceNameBox.Text);
                    while (HomeScreenDecoder.UsedDevice.NameChangeCompleted == 0)
                    {
                        await Task.Delay(100);
                    }
                    // Unlike ReturnToPage, this pops only after a confirmed rename and shows no
                    // failure alert; an unchanged name or a cancel leaves the page open.
                    await Navigation.PopAsync();
                }
            }
        }
    }
}
