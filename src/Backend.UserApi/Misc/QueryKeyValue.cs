/*
 * Holds one string key and an untyped value as a pair; both stay settable after construction.
 */
namespace Backend.UserApi.Misc
{
    internal class QueryKeyValue
    {
        internal QueryKeyValue(string key, object value)
        {
            Key = key;
            Value = value;
        }

        internal string Key { get; set; }

        internal object Value { get; set; }
    }
}
