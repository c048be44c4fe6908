/*
 * Builds each alarm list entry as a rounded red frame holding a white alarm icon and a label bound
 * to the item's alarm text, with colour and style fetched by key from page or application
 * resources.
 */
using Xamarin.Forms;


namespace Dashboard_Mobile.Soltatec2
{
	public partial class Soltatec2Screen : ContentPage
	{
		// Builds one entry of the alarm list.
		private object LoadAlarmItemTemplate()
		{
			var alarmFrame = new Frame();
			// The entry hides itself whenever the bound item's ShowAlarms is false.
			alarmFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowAlarms");
			// The key must resolve somewhere, because a null lookup result cannot be unboxed to
			// Color.
			alarmFrame.BackgroundColor = (Color)FindResource("IndicatorRedColor");
			alarmFrame.CornerRadius = 10f;
			alarmFrame.Padding = new Thickness(10, 10, 10, 10);
			alarmFrame.Margin = new Thickness(10, 0, 10, 10);

			var alarmRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};

			var alarmIcon = new Image
			{
				Source = "alarm_icon_white.png"
			};
			alarmRow.Children.Add(alarmIcon);

			var alarmLabel = new Label();
			alarmLabel.Style = (Style)FindResource("LabelAlarmListItem");
			alarmLabel.SetBinding(Label.TextProperty, "AlarmString");
			alarmLabel.Margin = new Thickness(10, 0, 0, 0);
			alarmRow.Children.Add(alarmLabel);

			alarmFrame.Content = alarmRow;
			return alarmFrame;
		}

		// Looks a resource up on the page first, then in the application.
		private object FindResource(string key)
		{
			object value;
			// Checking the page first lets a page entry override an application entry with the
			// same key.
			if (Resources != null && Resources.TryGetValue(key, out value))
			{
				return value;
			}
			if (Application.Current != null && Application.Current.Resources != null
				&& Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			// Neither dictionary holds the key.
			return null;
		}
	}
}
