/*
 * Builds a space-separated name=value string from an object's properties that carry
 * StringifyIncludedAttribute. When a property's Level is not None, its text goes through
 * MakeInsensitive at that level. Properties whose value is null are left out, so an object with
 * nothing to show yields an empty string.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Backend.UserApi.Attributes;
using Backend.UserApi.Properties;

namespace Backend.UserApi.Extensions
{
    internal static class ParamExtension
    {
        internal static string AttributesToString(this object obj)
        {
            // GetProperties returns only public properties, so a non-public property carrying the
            // attribute is never included.
            var filteredProperties = obj.GetType().GetProperties().Where(
                prop => Attribute.IsDefined(prop, typeof(StringifyIncludedAttribute))
            );

            var builder = new StringBuilder();
            foreach (PropertyInfo prop in filteredProperties)
            {
                object val = prop.GetValue(obj);
                // A null value drops the whole pair, not just the value, so the name does not
                // appear either.
                if (val == null) continue;

                var attr = prop.GetCustomAttribute<StringifyIncludedAttribute>();
                string valString = val.ToString();

                switch (attr.Level)
                {
                    case SecureLevel.None:
                        builder.AppendFormat(" {0}={1}", prop.Name, valString);
                        break;
                    case SecureLevel.Weak:
                        builder.AppendFormat(" {0}={1}", prop.Name, valString.MakeInsensitive(SecureLevel.Weak));
                        break;
                    case SecureLevel.Medium:
                        builder.AppendFormat(" {0}={1}", prop.Name, valString.MakeInsensitive(SecureLevel.Medium));
                        break;
                    case SecureLevel.Strong:
                        builder.AppendFormat(" {0}={1}", prop.Name, valString.MakeInsensitive(SecureLevel.Strong));
                        break;
                    case SecureLevel.Absolute:
                        builder.AppendFormat(" {0}={1}", prop.Name, valString.MakeInsensitive(SecureLevel.Absolute));
                        break;
                    default:
                        // A Level outside the five named cases, such as an integer cast to
                        // SecureLevel, throws instead of writing anything for that property.
                        throw new ArgumentOutOfRangeException(Resources.SecureLevelArgumentException);
                }
            }

            // Each pair is written with a leading space, and Trim removes the space before the
            // first one; for example, A=1 and B=x give "A=1 B=x".
            return builder.ToString().Trim();
        }
    }
}
