// Stand-in for Android.Manifest: the names of the permissions the app asks for.
namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}
