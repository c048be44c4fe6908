/*
 * Shows a device page with a slide-down alarm panel that mirrors the alarms held by a shared
 * decoder. The constructor copies the decoder's alarm list into a page-local list, binds it, and
 * moves the panel above the screen. It then subscribes to the decoder list's add and remove
 * events, whose handlers update the local copy on the main thread. OnDisappearing unsubscribes
 * once the page has been popped. The alarm button slides the panel between -currentheight and 0,
 * with isShownAlarm recording where it ends up, and the size handler keeps currentheight in step
 * with the panel's measured height.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Screen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Page-local copy bound to the panel; the add and remove handlers keep it in step with the
        /// decoder's list.
        /// </summary>
        AlarmList CurrentScreenAlarmList = new AlarmList();
        int isShownAlarm = 0; // 0 = not show 1 = show
        /// <summary>
        /// Offset used to hide the panel above the page; it starts at 500 and is replaced by
        /// AlarmListView_SizeChanged once the panel has a non-zero height.
        /// </summary>
        double currentheight = 500;
        uint AnimationTime = 400;

        public Soltatec2Screen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            foreach (SOLRODORAlarm alarm in UsedDecoder.HomeScreenAlarmList.Items)
            {
                CurrentScreenAlarmList.OnlyAddElement(alarm);
            }
            // ChangeAlarms(false) goes with every hide and ChangeAlarms(true) with the show, so
            // the list starts in the hidden state.
            CurrentScreenAlarmList.ChangeAlarms(false);
            HomeScreenDecoder = UsedDecoder;
            AlarmListBindable.BindingContext = CurrentScreenAlarmList;

            PageGrid.BindingContext = HomeScreenDecoder.UsedDevice;
            

            if (HomeScreenDecoder.HomeScreenAlarmList.Items.Count != 0)
            {
                AlarmButton.IsVisible = true;
            }


            // A duration of 0 moves the panel instantly, so the page opens with the alarms out of
            // view.
            AlarmListStackLayout.TranslateTo(0.0, -this.currentheight, 0);


            HomeScreenDecoder.HomeScreenAlarmList.OnAlarmAddedToList += HomeScreenAlarmList_OnAlarmAddedToList;
            HomeScreenDecoder.HomeScreenAlarmList.OnAlarmRemovedFromList += HomeScreenAlarmList_OnAlarmRemovedFromList;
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

        private void HomeScreenAlarmList_OnAlarmAddedToList(SOLRODORAlarm obj)
        {
            // The bound list and layout are changed inside BeginInvokeOnMainThread because they
            // touch UI.
            Device.BeginInvokeOnMainThread(() => {
                CurrentScreenAlarmList.OnlyAddElement(obj);
                AlarmListBindable.ForceLayout();                
                this.ForceLayout();
                if (isShownAlarm == 0)
                {
                    // While the panel is hidden, it is moved back off-screen instantly after the
                    // re-layout.
                    AlarmListStackLayout.TranslateTo(0.0, -500, 0);
                }
            });
            if (!AlarmButton.IsVisible)
            {
                Device.BeginInvokeOnMainThread(() => {
                    AlarmButton.IsVisible = true;
                });
            }
        }

        private void HomeScreenAlarmList_OnAlarmRemovedFromList(int obj)
        {
            Device.BeginInvokeOnMainThread(() => {
                CurrentScreenAlarmList.OnlyRemoveElement((ushort)obj);
                AlarmListBindable.ForceLayout();
                this.ForceLayout();
            });
            // Checks the decoder's list rather than the local copy; when it is empty, the button
            // is hidden and the panel is slid away and reset to the hidden state.
            if (HomeScreenDecoder.HomeScreenAlarmList.Items.Count == 0)
            {
                Device.BeginInvokeOnMainThread(() => {
                    AlarmButton.IsVisible = false;
                    // This TranslateTo is not awaited, so IsVisible is set to false as soon as the
                    // slide starts.
                    AlarmListStackLayout.TranslateTo(0.0, -this.currentheight, this.AnimationTime, Easing.SinOut);
                    AlarmListStackLayout.IsVisible = false;
                    CurrentScreenAlarmList.ChangeAlarms(false);
                    isShownAlarm = 0;
                });
            }
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        private void On_ShowSettingsClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2SettingsScreen(HomeScreenDecoder));
        }

        /// <summary>
        /// Showing makes the panel visible before sliding it in; hiding waits for the slide out
        /// before hiding it. With currentheight 500, the panel moves from Y=-500 to 0 in 400 ms.
        /// </summary>
        private async void On_AlarmButtonClicked(object sender, EventArgs e)
        {
            if (isShownAlarm == 0)
            {
                AlarmListStackLayout.IsVisible = true;
                CurrentScreenAlarmList.ChangeAlarms(true);
                await AlarmListStackLayout.TranslateTo(0.0, 0, this.AnimationTime, Easing.SinIn);

                isShownAlarm = 1;
            }
            else
            {
                await AlarmListStackLayout.TranslateTo(0.0, -this.currentheight, this.AnimationTime, Easing.SinOut);
                AlarmListStackLayout.IsVisible = false;
                CurrentScreenAlarmList.ChangeAlarms(false);

                isShownAlarm = 0;
            }
        }
        /// <summary>
        /// Closes the panel like the hide branch of the alarm button, whatever isShownAlarm holds.
        /// </summary>
        private async void MoveAlarmFrame(object sender, EventArgs e)
        {
            await AlarmListStackLayout.TranslateTo(0.0, -this.currentheight, this.AnimationTime, Easing.SinOut);
            AlarmListStackLayout.IsVisible = false;
            CurrentScreenAlarmList.ChangeAlarms(false);
            isShownAlarm = 0;
        }

        private void AlarmListView_SizeChanged(object sender, EventArgs e)
        {
            StackLayout test = sender as StackLayout;
            if (test.Height != 0)
            { 
                // The offset covers the panel, the button bar and a 40 margin: a panel of 300 and
                // a bar of 60 give 400. Zero heights are ignored, so the offset keeps its last
                // value.
                currentheight = test.Height + ButtonBar.Height + 40;
            }
            System.Console.WriteLine("updated height = " + currentheight.ToString());
        }
    }
}
