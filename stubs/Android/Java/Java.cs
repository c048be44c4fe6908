// Stand-in for the Java types of Mono.Android that the Android part uses: Java.Lang.Object (base of
// every Android object) and Java.Lang.String. (Java.Util.UUID is in Bluetooth/Uuid.cs.)
using System;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString() => value;
    }
}
