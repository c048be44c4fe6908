/*
 * Code-behind for a page that edits one alarm's settings, where each tapped row either pops the
 * page or pushes an editor or selection page. The four numeric rows share one gate. When the lock
 * state reads true, the decimal editor opens only if the alarms-page password status and either
 * installer or full access are granted, and otherwise the tap does nothing. When the lock state
 * reads false, the editor opens at once. The type, warning and contact rows push selection pages
 * built with the argument 8, and the contact row is further limited to one template page ID.
 */
using System;
using ServiceProvider;
using SerialCommunication;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3Screen : ContentPage
    {
        #region AppInit
        public ExpertModularAlarm3Screen()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private async void ReturnToPage(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Does the same as ReturnToPage: it pops this page rather than opening any other page.
        /// </summary>
        async void OpenLockUnlockMenu(object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void Alarm3Type_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ExpertModularSelectAlarmType(8));
        }

        private async void Alarm3OnValue_Tapped(object sender, EventArgs e)
        {
            // Three nested checks apply here: a true lock state needs both the alarms-page status
            // and one of the two access flags before the editor opens, and failing any of them
            // ends the handler silently.
            if (ServiceProvider.Encrypt.GetLockState())
            {
                if (ServiceProvider.Encrypt.GetLockPasswordAccessLockStatus(ServiceProvider.PublicEnums.PAGE_ID.ALARMS_PAGE))
                {
                    if (ServiceProvider.Encrypt.GetInstallerAccess() || ServiceProvider.Encrypt.GetFullAccess())
                    {
                        // The first argument is the resource string stored under DecimalPointTwo,
                        // and the second names the setting being edited, so each row passes its
                        // own key.
                        await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointTwo"].ToString(), "Alarm3OnValue"));
                    }
                }
            }
            else
            {
                // With the lock state false, neither the page status nor any access flag is
                // consulted.
                await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointTwo"].ToString(), "Alarm3OnValue"));
            }
        }

        private async void Alarm3OffValue_Tapped(object sender, EventArgs e)
        {
            if (ServiceProvider.Encrypt.GetLockState())
            {
                if (ServiceProvider.Encrypt.GetLockPasswordAccessLockStatus(ServiceProvider.PublicEnums.PAGE_ID.ALARMS_PAGE))
                {
                    if (ServiceProvider.Encrypt.GetInstallerAccess() || ServiceProvider.Encrypt.GetFullAccess())
                    {
                        await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointTwo"].ToString(), "Alarm3OffValue"));
                    }
                }
            }
            else
            {
                await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointTwo"].ToString(), "Alarm3OffValue"));
            }
        }

        private async void Alarm3OnDelay_Tapped(object sender, EventArgs e)
        {
            if (ServiceProvider.Encrypt.GetLockState())
            {
                if (ServiceProvider.Encrypt.GetLockPasswordAccessLockStatus(ServiceProvider.PublicEnums.PAGE_ID.ALARMS_PAGE))
                {
                    if (ServiceProvider.Encrypt.GetInstallerAccess() || ServiceProvider.Encrypt.GetFullAccess())
                    {
                        // The delay rows pass the DecimalPointFive resource instead of
                        // DecimalPointTwo, and otherwise follow the same gate as the value rows.
                        await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointFive"].ToString(), "Alarm3OnDelay"));
                    }
                }
            }
            else
            {
                await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointFive"].ToString(), "Alarm3OnDelay"));
            }
        }

        private async void Alarm3OffDelay_Tapped(object sender, EventArgs e)
        {
            if (ServiceProvider.Encrypt.GetLockState())
            {
                if (ServiceProvider.Encrypt.GetLockPasswordAccessLockStatus(ServiceProvider.PublicEnums.PAGE_ID.ALARMS_PAGE))
                {
                    if (ServiceProvider.Encrypt.GetInstallerAccess() || ServiceProvider.Encrypt.GetFullAccess())
                    {
                        await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointFive"].ToString(), "Alarm3OffDelay"));
                    }
                }
            }
            else
            {
                await Navigation.PushAsync(new ExpertModularDecimalToPageScreen(Application.Current.Resources["DecimalPointFive"].ToString(), "Alarm3OffDelay"));
            }
        }
        private async void Alarm3Warning_Tapped(object sender, EventArgs e)
        {
            // Passes the same 8 as the type and contact selection pages.
            await Navigation.PushAsync(new ExpertModularSelectAlarmWarning(8));
        }

        private async void Alarm3Contact_Tapped(object sender, EventArgs e)
        {
            // The template page ID is awaited on every tap, so a template change between taps
            // takes effect at the next one.
            ServiceProvider.PublicEnums.PAGE_ID pageID = await ServiceProvider.TemplateLoader.GetTemplatePageId();
            // Any other page ID leaves the tap without effect.
            if (pageID == ServiceProvider.PublicEnums.PAGE_ID.ALARMS_PORT_1_P_10_PAGE)
                await Navigation.PushAsync(new ExpertModularSelectAlarmContact(8));
        }
        #endregion
    }
}
