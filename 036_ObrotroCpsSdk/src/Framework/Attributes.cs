/*
 * Two marker attributes for properties, each allowed once per property and inherited;
 * ReflectionCache reads NoBind to keep a property among the leaf properties.
 */
namespace Obrotro.CpsSdk.Framework
{
    using System;

    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    internal sealed class NoCopyAttribute : System.Attribute
    {
        public NoCopyAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    internal sealed class NoBindAttribute : System.Attribute
    {
        public NoBindAttribute()
        {
        }
    }
}
