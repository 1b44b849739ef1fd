/*
 * Marks a property with a parameter name, which is stored as given and exposed read-only through
 * ParamName.
 */
using System;

namespace Backend.UserApi.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParamNameAttribute : Attribute
    {
        public ParamNameAttribute(string paramName)
        {
            ParamName = paramName;
        }

        public string ParamName { get; }
    }
}
