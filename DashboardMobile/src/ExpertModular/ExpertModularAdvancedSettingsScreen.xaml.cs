/*
 * Shows a device's advanced settings and routes taps to the editor screen for each one. The
 * constructor binds the page content and the lock indicator to the decoder's device. It then works
 * out which optional rows to show, and works this out again every time the page appears, so the
 * visibility follows the device's current data-dump values. Each tap handler checks the installer
 * lock and opens either the matching editor or the lock/unlock screen. Every screen it opens gets
 * the same decoder instance.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAdvancedSettingsScreen : ContentPage
    {
        /// <summary>
        /// Shared with every screen opened from here; its UsedDevice supplies the lock flag and the
        /// values that control visibility.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularAdvancedSettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Both controls bind to the device itself, so the XAML bindings on this page resolve
            // against device properties rather than against the decoder.
            AdvancedPageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;

            // Hooking Appearing makes the rows update again when this page comes back into view
            // after a pushed screen is popped.
            this.Appearing += ExpertModularAdvancedSettingsScreen_Appearing;

            // A direct call sets the row visibility during construction, before the first
            // Appearing event fires. The sender and args are placeholders that the handler
            // ignores.
            ExpertModularAdvancedSettingsScreen_Appearing(new object(), new EventArgs());
        }

        private void ExpertModularAdvancedSettingsScreen_Appearing(object sender, EventArgs e)
        {
            // The four auto-sync rows appear only when AutoSyncMode is exactly 1; any other value,
            // such as 0 or 2, hides them all. Every other frame and label reads this frame's
            // result, so this line must stay first.
            AutoSyncVoltage_Frame.IsVisible = HomeScreenDecoder.UsedDevice.DataDump_AutoSyncMode == 1;
            AutoSyncVoltage_Label.IsVisible = AutoSyncVoltage_Frame.IsVisible;

            AutoSyncCurrent_Frame.IsVisible = AutoSyncVoltage_Frame.IsVisible;
            AutoSyncCurrent_Label.IsVisible = AutoSyncVoltage_Frame.IsVisible;

            AutoSyncTime_Frame.IsVisible = AutoSyncVoltage_Frame.IsVisible;
            AutoSyncTime_Label.IsVisible = AutoSyncVoltage_Frame.IsVisible;

            AutoSyncSensitivity_Frame.IsVisible = AutoSyncVoltage_Frame.IsVisible;
            AutoSyncSensitivity_Label.IsVisible = AutoSyncVoltage_Frame.IsVisible;

            // The Bank 2 and Bank 3 cell-count rows each depend on their own bank's input function
            // being 1. This method never touches the visibility of the Bank 1 row.
            Bank2SeriesCellCount_Frame.IsVisible = HomeScreenDecoder.UsedDevice.DataDump_Bank2InputFunction == 1;
            Bank2SeriesCellCount_Label.IsVisible = Bank2SeriesCellCount_Frame.IsVisible;

            Bank3SeriesCellCount_Frame.IsVisible = HomeScreenDecoder.UsedDevice.DataDump_Bank3InputFunction == 1;
            Bank3SeriesCellCount_Label.IsVisible = Bank3SeriesCellCount_Frame.IsVisible;
        }

        //=========================================================================================================================================
        private void ReturnToPage(object sender, EventArgs e)
        {
            // The pop is not awaited, so this handler returns before the navigation finishes.
            Navigation.PopAsync();
        }

        /// <summary>
        /// Each tap handler follows the same pattern. When Bool_InstallerLock is false, it pushes
        /// that setting's editor and returns early. Otherwise it falls through to the lock/unlock
        /// screen, so a locked device never opens an editor from here.
        /// </summary>
        private void AutoSync_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularAutoSyncScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void AutoSyncVoltage_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularAutoSyncVoltageScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void AutoSyncCurrent_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularAutoSyncCurrentScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void AutoSyncTime_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularAutoSyncTimeScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void AutoSyncSensitivity_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularAutoSyncSensitivityScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        /// <summary>
        /// The Bank 1 editor can be reached whenever the device is unlocked, because its row has no
        /// visibility condition on this page.
        /// </summary>
        private void Bank1SeriesCellCount_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularBank1SeriesCellCountScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        /// <summary>
        /// This tap can only arrive while the Bank 2 row is visible, which means while
        /// Bank2InputFunction is 1.
        /// </summary>
        private void Bank2SeriesCellCount_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularBank2SeriesCellCountScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void Bank3SeriesCellCount_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularBank3SeriesCellCountScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void TemperatureAveragingFilter_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularTemperatureAveragingFilterScreen(HomeScreenDecoder));
                return;
            }

            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        /// <summary>
        /// Unlike the setting handlers, this opens the lock/unlock screen whatever the current lock
        /// state is.
        /// </summary>
        private void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }
} //=========================================================================================================================================
