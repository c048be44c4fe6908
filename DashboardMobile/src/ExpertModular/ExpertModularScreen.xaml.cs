/*
 * Shows a device page with an alarm panel that mirrors the decoder's shared alarm list and slides
 * in from above. The constructor copies the shared list into a page-local AlarmList, binds that
 * list and the device to the view, moves the panel off-screen and subscribes to the shared list's
 * add and remove events. Those handlers queue updates to the main thread and show or hide the
 * alarm button. The panel's position is driven by isShownAlarm and currentheight.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularScreen : ContentPage
    {


        AlarmList CurrentScreenAlarmList = new AlarmList();
        /// <summary>
        /// Upward offset used to hide the panel. It starts at 500 until a measured size change
        /// recomputes it.
        /// </summary>
        private double currentheight = 500;
        private uint AnimationTime = 400;



        QuickLinkEncoderDecoder HomeScreenDecoder;

        #region constructor

        public ExpertModularScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            

            // The page binds to its own copy of the list. ChangeAlarms(false) is the same call
            // made whenever the panel is hidden.
            foreach (SOLRODORAlarm alarm in UsedDecoder.HomeScreenAlarmList.Items)
            {
                CurrentScreenAlarmList.OnlyAddElement(alarm);
            }

            CurrentScreenAlarmList.ChangeAlarms(false);
           
            

            HomeScreenDecoder = UsedDecoder;

            AlarmListBindable.BindingContext = CurrentScreenAlarmList;

            PageGrid.BindingContext = HomeScreenDecoder.UsedDevice;

            

            if(HomeScreenDecoder.HomeScreenAlarmList.Items.Count != 0)
            {
                AlarmButton.IsVisible = true;
            }

            
            // A zero-length translation moves the panel instantly, so the page opens with it
            // hidden and no animation plays.
            AlarmListStackLayout.TranslateTo(0, -currentheight, 0, null);

            HomeScreenDecoder.HomeScreenAlarmList.OnAlarmAddedToList += HomeScreenAlarmList_OnAlarmAddedToList;
            HomeScreenDecoder.HomeScreenAlarmList.OnAlarmRemovedFromList += HomeScreenAlarmList_OnAlarmRemovedFromList;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaches from the shared decoder list once the page has left the navigation stack.
            if (!Navigation.NavigationStack.Contains(this))
            {
                // Handlers are kept when another page, such as settings, is pushed on top, so
                // alarm changes still arrive when this page returns.
                HomeScreenDecoder.HomeScreenAlarmList.OnAlarmAddedToList -= HomeScreenAlarmList_OnAlarmAddedToList;
                HomeScreenDecoder.HomeScreenAlarmList.OnAlarmRemovedFromList -= HomeScreenAlarmList_OnAlarmRemovedFromList;
            }
        }



        #endregion

        #region Progress Bar stuff

        private void ExpertModularScreen_ProgressBarFrameSizeChanged(object sender, EventArgs e)
        {
            double minDimension = Math.Min(ProgressBarFrame.Width, ProgressBarFrame.Height);
            // Half the smaller side keeps the ring inside the frame. For example, a 300 by 200
            // frame gives a radius of 100 and a height request of 200.
            double radius = 1 * minDimension / 2;
            CircularProgressBar.BarWidth = 0.05;
            CircularProgressBar.ShadowWidth = 0.09;
            CircularProgressBar.Radius = radius;
            CircularProgressBar.SetHeighRequest(minDimension);
            CircularProgressBar.Invalidate();
        }

        #endregion

        #region alarm stuff

        /// <summary>
        /// Set to 0 while the panel is hidden and 1 once it has slid into view.
        /// </summary>
        int isShownAlarm = 0;

        private void HomeScreenAlarmList_OnAlarmAddedToList(SOLRODORAlarm obj)
        {
            // The local list feeds bound views, so the change and the relayout are queued to the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                CurrentScreenAlarmList.OnlyAddElement(obj);
                AlarmListBindable.ForceLayout();
                ForceLayout();
                

                // A closed panel is hidden again after the relayout, using a fixed 500 rather than
                // currentheight.
                if (isShownAlarm == 0)
                {
                    AlarmListStackLayout.TranslateTo(0, -500, 0, null);
                }
                

            });
            // This check runs on the calling thread, possibly before the queued add above has run.
            if (AlarmButton.IsVisible == false)
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    AlarmButton.IsVisible = true;
                });
            }

        }

        private void HomeScreenAlarmList_OnAlarmRemovedFromList(int obj)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The int from the event is narrowed to ushort, the type OnlyRemoveElement takes.
                CurrentScreenAlarmList.OnlyRemoveElement((ushort)obj);
                AlarmListBindable.ForceLayout();
                ForceLayout();
                
            });

            // The count is read from the shared list, because the queued local removal may not
            // have happened yet.
            if(HomeScreenDecoder.HomeScreenAlarmList.Items.Count == 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    AlarmButton.IsVisible = false;
                    // The animation is not awaited, so the next line hides the panel immediately.
                    AlarmListStackLayout.TranslateTo(0, -(currentheight), AnimationTime, Easing.SinOut);
                    AlarmListStackLayout.IsVisible = false;
                    CurrentScreenAlarmList.ChangeAlarms(false);
                    isShownAlarm = 0;
                });
            }

        }


        #endregion

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void On_ShowSettingsClicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularSettingsScreen(HomeScreenDecoder));
        }

        private async void On_AlarmButtonClicked(object sender, EventArgs e)
        {
            if(isShownAlarm == 0)
            {
                AlarmListStackLayout.IsVisible = true;
                CurrentScreenAlarmList.ChangeAlarms(true);
                // isShownAlarm changes only after the slide finishes.
                await AlarmListStackLayout.TranslateTo(0, 0, AnimationTime, Easing.SinIn);
                
                isShownAlarm = 1;
            }
            else
            {
                await AlarmListStackLayout.TranslateTo(0, -(currentheight), AnimationTime, Easing.SinOut);
                AlarmListStackLayout.IsVisible = false;
                CurrentScreenAlarmList.ChangeAlarms(false);
                isShownAlarm = 0;
            }
        }


        /// <summary>
        /// Closes the panel the same way as the button's hide branch, regardless of isShownAlarm.
        /// </summary>
        private async void MoveAlarmFrame(object sender, EventArgs e)
        {
            
            await AlarmListStackLayout.TranslateTo(0, -(currentheight), AnimationTime, Easing.SinOut);
            AlarmListStackLayout.IsVisible = false;
            CurrentScreenAlarmList.ChangeAlarms(false);
            isShownAlarm = 0;

        }

        private void AlarmListView_SizeChanged(object sender, EventArgs e)
        {
            StackLayout asStackLayout = sender as StackLayout;

            if(asStackLayout.Height != 0)
            {
                // A zero height is skipped because the view is not measured yet. For example, a
                // height of 400 and a bar height of 60 give an offset of 500.
                currentheight = asStackLayout.Height + ButtonBar.Height + 40;
            }

            System.Console.WriteLine("updated height = " + currentheight.ToString());
        }
    }
}
