/*
 * Flags a property for AttributesToString, which masks its value according to Level; the
 * parameterless constructor leaves Level as default(SecureLevel).
 */
using System;

namespace Backend.UserApi.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class StringifyIncludedAttribute : Attribute
    {
        internal StringifyIncludedAttribute()
        {
        }

        internal StringifyIncludedAttribute(SecureLevel level)
        {
            Level = level;
        }

        internal SecureLevel Level { get; }
    }
}
