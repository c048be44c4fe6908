/*
 * Shows a settings menu and passes the same QuickLinkEncoderDecoder to each screen it opens, so
 * every page works on one shared UsedDevice. The constructor binds the page content and the lock
 * indicator to that device. The status, history and setup buttons clear ShowDataDump before
 * pushing their screen. The state-of-charge button asks for confirmation, starts a reset with code
 * 4, then polls ResetCompleted until it changes. Device name editing goes to the lock/unlock
 * screen instead while the installer lock is set.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularSettingsScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ExpertModularSettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // XAML bindings on these elements resolve against UsedDevice properties, not against
            // the decoder.
            SettingsPageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void StatusButton_Clicked(System.Object sender, System.EventArgs e)
        {
            HomeScreenDecoder.UsedDevice.ShowDataDump = 0;
            Navigation.PushAsync(new ExpertModularStatusScreen(HomeScreenDecoder));
        }

        void HistoryButton_Clicked(System.Object sender, System.EventArgs e)
        {
            HomeScreenDecoder.UsedDevice.ShowDataDump = 0;
            Navigation.PushAsync(new ExpertModularHistoryScreen(HomeScreenDecoder));
        }

        void SetupButton_Clicked(System.Object sender, System.EventArgs e)
        {
            HomeScreenDecoder.UsedDevice.ShowDataDump = 0;
            Navigation.PushAsync(new ExpertModularSetupScreen(HomeScreenDecoder));
        }

        void ResetButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularResetScreen(HomeScreenDecoder));
        }

        void LockMenuButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        async void SoCButton_Clicked(System.Object sender, System.EventArgs e)
        {
            bool answer = await DisplayAlert("Confirm Manual Synchronize", "Are you sure you want to synchronize and reset the State-of-Charge to 100%?", "Synchronize", "Cancel");
            if (answer)
            {
                // Cleared first so the polling loop below waits for this reset's result instead of
                // exiting on a value left by an earlier reset.
                HomeScreenDecoder.UsedDevice.ResetCompleted = 0;
                HomeScreenDecoder.StartReset(4);

                // The loop ends only when other code sets ResetCompleted to nonzero, checked every
                // 100 ms; awaiting the delay keeps the UI responsive meanwhile.
                while (HomeScreenDecoder.UsedDevice.ResetCompleted == 0)
                {
                    await Task.Delay(100);
                }

                // Only a result of 2 shows a message; 1 and any other value return silently.
                switch (HomeScreenDecoder.UsedDevice.ResetCompleted)
                {
                    case 0:
                        break;

                    case 1:
                        break;

                    case 2:
                        await DisplayAlert("Failed to synchronize", null, "OK");
                        break;
                }
            }


        }
        void DeviceNameButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // While Bool_InstallerLock is true, the user is sent to unlock first rather than to
            // the rename screen.
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new DeviceNameScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        void AboutButton_Clicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new AboutScreen(HomeScreenDecoder));
        }
    }
}
