// Stand-in for Android.Runtime of Mono.Android: the attributes that bound code and the generated
// Resource class carry, and the resource id hook that Resource's static constructors call.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>Names the app's generated Resource class; the platform reads resource ids from it.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        /// <summary>Library ids would be updated here; an app's own ids are final.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}
