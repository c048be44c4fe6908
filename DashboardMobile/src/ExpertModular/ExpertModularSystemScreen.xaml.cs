/*
 * Shows the system settings of the device held by the shared decoder and routes each tap on a
 * setting to its edit page. Each setting tap checks the device's installer lock first: when
 * locked, the lock/unlock page opens instead. The same decoder is passed to every page pushed from
 * here, so all of them work on one device.
 */
#pragma warning disable CS0114

using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularSystemScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularSystemScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            // The page supplies its own return control, which pops back.
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Both elements bind to the same device object, so their XAML bindings read its
            // properties directly.
            SystemPageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void SystemTimeAveragingFilter_Tapped(object sender, EventArgs e)
        {
            // The lock flag is read at tap time, so unlocking on the lock page takes effect on the
            // next tap without rebuilding this page.
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularSystemTimeAveragingFilterScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void MaintenanceHourEnabled_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularMaintenanceHourEnabledScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void MaintenanceInterval_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularMaintenanceIntervalScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void OpenLockUnlockMenu(System.Object sender, System.EventArgs e)
        {
            // This opens regardless of the current lock state.
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }
}
