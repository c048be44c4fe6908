// Stands in for java.util.UUID (Mono.Android's Java.Util.UUID), as the Bluetooth code uses it:
// FromString and the lower-case text form that ToString gives.
using System;

namespace Java.Util
{
    public sealed class UUID
    {
        private readonly Guid Value;

        private UUID(Guid value)
        {
            Value = value;
        }

        public static UUID FromString(string name)
        {
            return new UUID(Guid.Parse(name));
        }

        public override string ToString()
        {
            return Value.ToString("D");
        }
    }
}
