/*
 * Builds a property descriptor for an object or a type by handing the work to
 * NonCachingPropertyDescriptor.CreateInstance, so each value read through it comes straight from
 * reflection. A null or empty property name is rejected with ArgumentNullException.
 */
using System;
using System.ComponentModel;

namespace Obrotro.CMI.PSE.Core.Classes.CustomTypeDescriptor
{
    public static class TypeHelper
    {
        public static PropertyDescriptor GetPropertyDescriptor( Object theObject, String propertyName )
        {
            if( theObject == null )
            {
                throw new ArgumentNullException( "theObject" );
            }
            if( string.IsNullOrEmpty( propertyName) )
            {
                throw new ArgumentNullException( "propertyName" );
            }
            // Uses the runtime type, so a derived instance exposes the derived type's properties.
            return GetPropertyDescriptor( theObject.GetType(), propertyName );
        }

        public static PropertyDescriptor GetPropertyDescriptor( Type objectType, string propertyName )
        {
            if( objectType == null )
            {
                throw new ArgumentNullException( "objectType" );
            }
            if( string.IsNullOrEmpty( propertyName) )
            {
                throw new ArgumentNullException( "propertyName" );
            }
            // CreateInstance throws ArgumentException when the type has no such property, so this
            // either returns a descriptor or throws.
            return NonCachingPropertyDescriptor.CreateInstance( objectType, propertyName );
        }
    }
}
