/*
 * Shows the Alarm 2 settings of the device held by the shared decoder and sends each tapped
 * setting to its own editing page. The constructor binds the device to the page content and lock
 * indicator, then shows or hides the setting rows based on the alarm type, both at once and on
 * every later appearance. Each setting tap handler first checks the installer lock. When the lock
 * is set, it pushes the lock/unlock page instead of the editor. Every pushed page receives this
 * same decoder instance, and the On and Off value taps choose their editor from the current alarm
 * type.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ExpertModularAlarm2Screen : ContentPage
{
    /// <summary>
    /// The device is read through this decoder at each event rather than copied, so the alarm type
    /// and lock state are taken as they stand at the moment of the tap or appearance.
    /// </summary>
    QuickLinkEncoderDecoder HomeScreenDecoder;

    public ExpertModularAlarm2Screen(QuickLinkEncoderDecoder UsedDecoder)
    {
        InitializeComponent();
        // With the bar hidden, the on-screen way back is ReturnToPage, which pops this page off
        // the stack.
        NavigationPage.SetHasNavigationBar(this, false);

        HomeScreenDecoder = UsedDecoder;
        // Bindings declared in the XAML resolve against the device's properties, not against the
        // page or decoder.
        Alarm2PageContent.BindingContext = UsedDecoder.UsedDevice;
        LockIndicator.BindingContext = UsedDecoder.UsedDevice;

        // Recomputing visibility on every appearance lets a type changed on a pushed page (for
        // example the alarm type editor) take effect once this page is back on top.
        Appearing += ExpertModularAlarm2Screen_Appearing;

        // Calling the handler directly sets row visibility before the first display. The handler
        // ignores both arguments, so placeholder objects are enough.
        ExpertModularAlarm2Screen_Appearing(new object(), new EventArgs());
    }

    // Used to hide certain parts of the Alarm 2 screen, if the Alarm 2 parameter is disabled.
    void ExpertModularAlarm2Screen_Appearing(object sender, EventArgs e)
    {
        // Only zero hides the rows; any nonzero value, including one outside 1 to 13, shows all
        // six. The alarm type row itself is never hidden, so the type can always be changed back.
        if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2Type == 0)
        {
            Alarm2OnValueFrame.IsVisible = false;
            Alarm2OnValueLabel.IsVisible = false;
            Alarm2OffValueFrame.IsVisible = false;
            Alarm2OffValueLabel.IsVisible = false;
            Alarm2OnDelayFrame.IsVisible = false;
            Alarm2OnDelayLabel.IsVisible = false;
            Alarm2OffDelayFrame.IsVisible = false;
            Alarm2OffDelayLabel.IsVisible = false;
            Alarm2WarningFrame.IsVisible = false;
            Alarm2WarningLabel.IsVisible = false;
            Alarm2ContactFrame.IsVisible = false;
            Alarm2ContactLabel.IsVisible = false;
        }

        else
        {
            Alarm2OnValueFrame.IsVisible = true;
            Alarm2OnValueLabel.IsVisible = true;
            Alarm2OffValueFrame.IsVisible = true;
            Alarm2OffValueLabel.IsVisible = true;
            Alarm2OnDelayFrame.IsVisible = true;
            Alarm2OnDelayLabel.IsVisible = true;
            Alarm2OffDelayFrame.IsVisible = true;
            Alarm2OffDelayLabel.IsVisible = true;
            Alarm2WarningFrame.IsVisible = true;
            Alarm2WarningLabel.IsVisible = true;
            Alarm2ContactFrame.IsVisible = true;
            Alarm2ContactLabel.IsVisible = true;
        }
    }

    void ReturnToPage(System.Object sender, EventArgs e)
    {
        // The pop is not awaited, so this handler returns before the navigation finishes.
        Navigation.PopAsync();
    }

    void Alarm2Type_Tapped(Object sender, EventArgs e)
    {
        // When the lock is true, no editor opens and the lock/unlock page is pushed instead. Every
        // setting tap handler below repeats this check.
        if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
        {
            Navigation.PushAsync(new ExpertModularAlarm2TypeScreen(HomeScreenDecoder));
        }

        else
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }

    void Alarm2OnValue_Tapped(Object sender, EventArgs e)
    {
        if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
        {
            // The type picks the editor: 1, 2 and 10 to 13 open the voltage page, 3 the SoC page,
            // 4 the time page, 5 and 6 the current page, 7 and 8 the temperature page and 9 the
            // Midpnt page. For example, type 6 pushes the current page. Type 0 and any other value
            // do nothing, so the tap is silently ignored.
            switch (HomeScreenDecoder.UsedDevice.DataDump_Alarm2Type)
            {
                case 0:
                    break;
                case 1:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 2:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 3:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueSoCScreen(HomeScreenDecoder));
                    break;
                case 4:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueTimeScreen(HomeScreenDecoder));
                    break;
                case 5:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueCurrentScreen(HomeScreenDecoder));
                    break;
                case 6:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueCurrentScreen(HomeScreenDecoder));
                    break;
                case 7:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueTemperatureScreen(HomeScreenDecoder));
                    break;
                case 8:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueTemperatureScreen(HomeScreenDecoder));
                    break;
                case 9:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueMidpntScreen(HomeScreenDecoder));
                    break;
                case 10:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 11:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 12:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 13:
                    Navigation.PushAsync(new ExpertModularAlarm2OnValueVoltageScreen(HomeScreenDecoder));
                    break;
                default:
                    break;
            }
        }

        else
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }

    void Alarm2OffValue_Tapped(Object sender, EventArgs e)
    {
        if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
        {
            // The type-to-editor mapping matches the On value handler exactly, using the Off
            // pages. A type added to one switch needs the same case in the other, or the two rows
            // will open different kinds of editor.
            switch (HomeScreenDecoder.UsedDevice.DataDump_Alarm2Type)
            {
                case 0:
                    break;
                case 1:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 2:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 3:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueSoCScreen(HomeScreenDecoder));
                    break;
                case 4:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueTimeScreen(HomeScreenDecoder));
                    break;
                case 5:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueCurrentScreen(HomeScreenDecoder));
                    break;
                case 6:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueCurrentScreen(HomeScreenDecoder));
                    break;
                case 7:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueTemperatureScreen(HomeScreenDecoder));
                    break;
                case 8:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueTemperatureScreen(HomeScreenDecoder));
                    break;
                case 9:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueMidpntScreen(HomeScreenDecoder));
                    break;
                case 10:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 11:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 12:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueVoltageScreen(HomeScreenDecoder));
                    break;
                case 13:
                    Navigation.PushAsync(new ExpertModularAlarm2OffValueVoltageScreen(HomeScreenDecoder));
                    break;
                default:
                    break;
            }
        }
        else
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }

    void Alarm2OnDelay_Tapped(Object sender, EventArgs e)
    {
        if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
        {
            // The delay, warning and contact editors do not depend on the alarm type. They open
            // for any type once the lock is clear.
            Navigation.PushAsync(new ExpertModularAlarm2OnDelayScreen(HomeScreenDecoder));
        }

        else
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }

    void Alarm2OffDelay_Tapped(Object sender, EventArgs e)
    {
        if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
        {
            // Same lock rule as the On delay handler; only the pushed editor differs.
            Navigation.PushAsync(new ExpertModularAlarm2OffDelayScreen(HomeScreenDecoder));
        }

        else
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }

    void Alarm2Warning_Tapped(Object sender, EventArgs e)
    {
        if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
        {
            // Opens the warning editor under the same lock rule, with no check on the alarm type.
            Navigation.PushAsync(new ExpertModularAlarm2WarningScreen(HomeScreenDecoder));
        }

        else
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }

    void Alarm2Contact_Tapped(Object sender, EventArgs e)
    {
        if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
        {
            // Opens the contact editor under the same lock rule, with no check on the alarm type.
            Navigation.PushAsync(new ExpertModularAlarm2ContactScreen(HomeScreenDecoder));
        }

        else
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }

    void OpenLockUnlockMenu(Object sender, EventArgs e)
    {
        // Unlike the setting taps, this opens the lock/unlock page whatever the lock state is.
        Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
    }
}
}
