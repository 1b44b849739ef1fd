using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Mystique.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// Gives the value's EnumMember value, or its name when it has none.
        /// </summary>
        public static string ToEnumString<T>(this T value) where T : Enum
        {
            string name = value.ToString();
            FieldInfo field = typeof(T).GetField(name);
            var attribute = field?.GetCustomAttribute<EnumMemberAttribute>();
            return attribute?.Value ?? name;
        }
    }
}
