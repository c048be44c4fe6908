/*
 * Builds the card shown for each alarm list entry, and looks up the colors and styles it needs in
 * the page's resources first and then in the application's. Each card's bindings read ShowAlarms
 * and AlarmString from that item's binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Dashboard_Mobile.SoltatecDC
{
    public partial class SoltatecDCScreen : ContentPage
    {
        // Card shown for each entry of the alarm list.
        private DataTemplate CreateAlarmItemTemplate()
        {
            // The factory runs for each cell the list creates, so every item gets its own Frame
            // and Label rather than sharing one instance.
            return new DataTemplate(() =>
            {
                var alarmFrame = new Frame
                {
                    BackgroundColor = (Color)FindPageResource("IndicatorRedColor"),
                    CornerRadius = 10f,
                    Padding = new Thickness(10, 10, 10, 10),
                    Margin = new Thickness(10, 0, 10, 10)
                };
                // The whole card, icon and text together, is hidden while the item's ShowAlarms is
                // false.
                alarmFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowAlarms");

                var alarmRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                alarmRow.Children.Add(new Image { Source = "alarm_icon_white.png" });

                var alarmLabel = new Label
                {
                    Style = (Style)FindPageResource("LabelAlarmListItem"),
                    Margin = new Thickness(10, 0, 0, 0)
                };
                alarmLabel.SetBinding(Label.TextProperty, "AlarmString");
                alarmRow.Children.Add(alarmLabel);

                alarmFrame.Content = alarmRow;
                return alarmFrame;
            });
        }

        private object FindPageResource(string key)
        {
            object value;
            // A key defined on the page wins over the same key in the application resources.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Reached only when neither dictionary holds the key.
            return null;
        }
    }
}
