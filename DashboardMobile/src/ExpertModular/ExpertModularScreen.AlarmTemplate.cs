/*
 * Builds, in code, one alarm list item: a rounded red frame, shown only while ShowAlarms is true,
 * holding a horizontal row with a white alarm icon and a label bound to AlarmString. Colours and
 * styles are looked up through FindResource.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Dashboard_Mobile.ExpertModular
{
    public partial class ExpertModularScreen : ContentPage
    {
#pragma warning disable IDE0051 // Disable the suggestion to remove unused private members

        private object LoadDataTemplate()
        {
            var frame = new Frame();
            // The bindings use the frame's inherited BindingContext, so the item's data object
            // must expose both ShowAlarms and AlarmString.
            frame.SetBinding(VisualElement.IsVisibleProperty, "ShowAlarms");
            // The key must resolve, because unboxing a null result to Color throws.
            frame.BackgroundColor = (Color)FindResource("IndicatorRedColor");
            frame.CornerRadius = 10f;
            frame.Padding = new Thickness(10.0, 10.0, 10.0, 10.0);
            frame.Margin = new Thickness(10.0, 0.0, 10.0, 10.0);

            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            var image = new Image
            {
                Source = ImageSource.FromFile("alarm_icon_white.png")
            };
            stackLayout.Children.Add(image);

            var label = new Label
            {
                Style = (Style)FindResource("LabelAlarmListItem"),
                Margin = new Thickness(10.0, 0.0, 0.0, 0.0)
            };
            label.SetBinding(Label.TextProperty, "AlarmString");
            stackLayout.Children.Add(label);

            frame.Content = stackLayout;
            return frame;
        }

        private object FindResource(string key)
        {
            // Page resources override application resources with the same key; the method returns
            // null when neither has the key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

    }
}
