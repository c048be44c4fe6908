/*
 * Shows a device page that displays one of three bank output frames and keeps a local copy of the
 * decoder's shared alarm list in step with it. The constructor copies the existing alarms, binds
 * the page to the decoder's device and subscribes to the shared list's add and remove events.
 * Those handlers queue their changes onto the main thread and show or hide the alarm button. The
 * alarm panel slides between an upward offset and zero, and isShownAlarm records which state it is
 * in.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Bound to the alarm view; it only changes through the event handlers below, not through
        /// its own binding to the shared list.
        /// </summary>
        AlarmList CurrentScreenAlarmList = new AlarmList();
        /// <summary>
        /// Upward offset used to hide the alarm panel; it starts at 500 and is recalculated
        /// whenever the panel's layout changes size.
        /// </summary>
        double currentheight = 500;
        uint AnimationTime = 400;
        /// <summary>
        /// 0 while the panel is hidden and 1 while it is shown.
        /// </summary>
        int isShownAlarm;
        public SoltatecDCScreen(QuickLinkEncoderDecoder UsedDecoder)
        {

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            foreach(SOLRODORAlarm alarm in UsedDecoder.HomeScreenAlarmList.Items)
                CurrentScreenAlarmList.OnlyAddElement(alarm);
            // Called with false here and in every path that hides the panel.
            CurrentScreenAlarmList.ChangeAlarms(false);

            
            HomeScreenDecoder = UsedDecoder;
            AlarmListBindable.BindingContext = CurrentScreenAlarmList;
            PageGrid.BindingContext = HomeScreenDecoder.UsedDevice;
            Appearing += SoltatecDCScreen_Appearing;
            // Called directly so that frame visibility is set before the first Appearing event
            // fires.
            SoltatecDCScreen_Appearing(new object(), new EventArgs());
            if(HomeScreenDecoder.HomeScreenAlarmList.Items.Count != 0)
                AlarmButton.IsVisible = true;

            // A zero duration moves the panel off-screen at once, using the initial 500 offset.
            AlarmListStackLayout.TranslateTo(0, -1 * currentheight, 0);

            HomeScreenDecoder.HomeScreenAlarmList.OnAlarmAddedToList += HomeScreenAlarmList_OnAlarmAddedToList;
            HomeScreenDecoder.HomeScreenAlarmList.OnAlarmRemovedFromList += HomeScreenAlarmList_OnAlarmRemovedFromList;
        }
        void SoltatecDCScreen_Appearing(Object sender, EventArgs e)
        {
            // The flags are checked in the order 1, 2, 3 and the first one equal to 1 wins; if
            // none is 1, the frames keep their current visibility.
            if(HomeScreenDecoder.UsedDevice.SOLRODOR_BB1Enabled == 1)
            {
                Bank1OutputFrame.IsVisible = true;
                Bank2OutputFrame.IsVisible = false;
                Bank3OutputFrame.IsVisible = false;
            }
            else if(HomeScreenDecoder.UsedDevice.SOLRODOR_BB2Enabled == 1)
            {
                Bank1OutputFrame.IsVisible = false;
                Bank2OutputFrame.IsVisible = true;
                Bank3OutputFrame.IsVisible = false;
            }
            else if (HomeScreenDecoder.UsedDevice.SOLRODOR_BB3Enabled == 1)
            {
                Bank1OutputFrame.IsVisible = false;
                Bank2OutputFrame.IsVisible = false;
                Bank3OutputFrame.IsVisible = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaches from the shared decoder list once the page has left the navigation stack.
            if (!Navigation.NavigationStack.Contains(this))
            {
                HomeScreenDecoder.HomeScreenAlarmList.OnAlarmAddedToList -= HomeScreenAlarmList_OnAlarmAddedToList;
                HomeScreenDecoder.HomeScreenAlarmList.OnAlarmRemovedFromList -= HomeScreenAlarmList_OnAlarmRemovedFromList;
            }
        }

        void HomeScreenAlarmList_OnAlarmAddedToList(SOLRODORAlarm obj)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                CurrentScreenAlarmList.OnlyAddElement(obj);
                AlarmListBindable.ForceLayout();
                ForceLayout();
                // While the panel is hidden, it is snapped to a fixed offset of -500 rather than
                // currentheight.
                if (isShownAlarm == 0)
                    AlarmListStackLayout.TranslateTo(0, -500, 0);
            });
            
            if (!AlarmButton.IsVisible)
                Device.BeginInvokeOnMainThread(() =>
                {
                    AlarmButton.IsVisible = true;
                });
        }
        void HomeScreenAlarmList_OnAlarmRemovedFromList(int obj)
        {            
            Device.BeginInvokeOnMainThread(() =>
            {
                // The removal key arrives as an int and is narrowed to ushort.
                CurrentScreenAlarmList.OnlyRemoveElement((ushort)obj);
                AlarmListBindable.ForceLayout();
                ForceLayout();
            });
            
            // This checks the shared list, not the local copy, whose queued removal may not have
            // run yet.
            if(HomeScreenDecoder.HomeScreenAlarmList.Items.Count == 0)
                Device.BeginInvokeOnMainThread(() =>
                {
                    AlarmButton.IsVisible = false;
                    // The slide is not awaited, so IsVisible becomes false straight away rather
                    // than after the animation.
                    AlarmListStackLayout.TranslateTo(0, -1 * currentheight, AnimationTime, Easing.SinOut);
                    AlarmListStackLayout.IsVisible = false;
                    CurrentScreenAlarmList.ChangeAlarms(false);
                    isShownAlarm = 0;
                });
        }
        void ReturnToPage(Object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void On_ShowSettingsClicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDC.SoltatecDCSettingsScreen(HomeScreenDecoder));
        }

        async void On_AlarmButtonClicked(Object sender, EventArgs e)
        {
            // isShownAlarm changes only after the animation completes, so a second tap during the
            // slide still sees the old state.
            if (isShownAlarm == 0)
            {
                AlarmListStackLayout.IsVisible = true;
                CurrentScreenAlarmList.ChangeAlarms(true);
                await AlarmListStackLayout.TranslateTo(0, 0, AnimationTime, Easing.SinIn);
                isShownAlarm = 1;
            }

            else
            {
                await AlarmListStackLayout.TranslateTo(0, -1 * currentheight, AnimationTime, Easing.SinOut);
                AlarmListStackLayout.IsVisible = false;
                CurrentScreenAlarmList.ChangeAlarms(false);
                isShownAlarm = 0;
            }
        }

        /// <summary>
        /// Hides the panel in the same way as the alarm button's hide branch.
        /// </summary>
        async void MoveAlarmFrame(Object sender, EventArgs e)
        {
            await AlarmListStackLayout.TranslateTo(0, -1 * currentheight, AnimationTime, Easing.SinOut);
            AlarmListStackLayout.IsVisible = false;
            CurrentScreenAlarmList.ChangeAlarms(false);
            isShownAlarm = 0;
        }

        void AlarmListView_SizeChanged(object sender, System.EventArgs e)
        {
            var Usedsender = sender as StackLayout;
            // A zero height is skipped so that the offset never collapses to the button bar alone.
            if(Usedsender.Height != 0)
            {
                // For example, a 300 high layout with a 60 high button bar gives an offset of 400.
                currentheight = Usedsender.Height + ButtonBar.Height + 40;
            }
            System.Console.WriteLine("updated height = " + currentheight.ToString());
        }
    }
}
