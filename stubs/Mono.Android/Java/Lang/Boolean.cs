// Stand-in for Mono.Android (Java.Lang.Boolean): a boxed Java boolean, as Java APIs return it.
namespace Java.Lang
{
    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;
    }
}
