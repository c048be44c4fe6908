// Stand-in for Android.Content of Mono.Android: Context with the system services the app asks for,
// Intent, the permission states, and Resources (drawables found through the app's Resource class).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string NotificationService = "notification";

        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>
        {
            { LocationService, new Android.Locations.LocationManager() },
            { NotificationService, new Android.App.NotificationManager() },
        };

        public Res.Resources Resources => Res.Resources.App;

        public Java.Lang.Object GetSystemService(string name) => services.TryGetValue(name, out var service) ? service : null;
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        /// <summary>
        /// Both arguments are ignored in this stub; Android's Intent takes its target component
        /// from the context and type.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace Android.Content.Res
{
    public sealed class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();

        Dictionary<int, string> names;

        /// <summary>The file of a drawable: the app's Resources/drawable/NAME.png beside the program.</summary>
        internal string GetDrawableFile(int id) =>
            Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", GetResourceEntryName(id) + ".png");

        /// <summary>The name of a resource id, read from the app's Resource class (named by ResourceDesignerAttribute).</summary>
        public string GetResourceEntryName(int id)
        {
            if (names == null)
            {
                names = new Dictionary<int, string>();
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var designer = assembly.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
                    if (designer == null || !designer.IsApplication)
                        continue;
                    foreach (var kind in assembly.GetType(designer.FullName).GetNestedTypes())
                        foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
                            names[(int)field.GetRawConstantValue()] = field.Name;
                }
            }
            if (!names.TryGetValue(id, out var name))
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            return name;
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
