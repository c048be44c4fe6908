// Stand-in for Android.Locations.LocationManager: the phone's location services are on.
namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public bool IsLocationEnabled => true;
    }
}
