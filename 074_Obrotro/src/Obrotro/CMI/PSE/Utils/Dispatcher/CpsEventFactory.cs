/*
 * Builds the right CpsEventArgs batch for a raw SDK notification. The type overload accepts five
 * keyed object classes. It hands off to InnerFactory, which picks the event kind from the runtime
 * class of the arguments. The key overload handles keys starting with "Admin:" as Changed events
 * on Farm. Both overloads throw for anything else, so the KnownType checks should be made first.
 */
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Events;

namespace Obrotro.CMI.PSE.Utils.Dispatcher
{
    /// <summary>
    /// This class is used to create the right CpsEventArgs
    /// </summary>
    public static class CpsEventFactory
    {
        #region Factory Interface
        public static CpsEventArgs CreateInstance( FarmCmo farmCmo, object args, System.Type type )
        {
            // Exact type comparison: a subclass of these types is not matched and falls through to
            // the exception.
            if( type == typeof( App ) )
                return InnerFactory<App>.CreateInstance( farmCmo, CpsObjectType.App, args );

            if( type == typeof( AppFolder ) )
                return InnerFactory<AppFolder>.CreateInstance( farmCmo, CpsObjectType.AppFolder, args );

            if( type == typeof( Server ) )
                return InnerFactory<Server>.CreateInstance( farmCmo, CpsObjectType.Server, args );

            if( type == typeof( ServerFolder ) )
                return InnerFactory<ServerFolder>.CreateInstance( farmCmo, CpsObjectType.ServerFolder, args );

            if( type == typeof( Farm ) )
                return InnerFactory<Farm>.CreateInstance( farmCmo, CpsObjectType.Farm, args );

            throw new System.InvalidOperationException( "This should never happen; we should only create CpsEvents for events with known event types." );
        }

        public static CpsEventArgs CreateInstance( FarmCmo farmCmo, object args, string key )
        {
            ObjectChangedEventArgs changedArgs = args as ObjectChangedEventArgs;
            // Culture-invariant prefix test. Unlike KnownType(string), key must not be null here,
            // and args must be ObjectChangedEventArgs or the method throws.
            if( key.StartsWith( "Admin:", System.StringComparison.InvariantCulture ) && changedArgs != null )
            {
                // Admin changes are carried as Farm-keyed events but tagged with object type
                // Admin.
                return CpsEventArgs<Farm, ObjectChangedEventArgs>.CreateInstance( farmCmo, CpsObjectType.Admin, CpsEventType.Changed, changedArgs );
            }

            throw new System.InvalidOperationException( "This should never happen; we should only create CpsEvents for events with known event types." );
        }

        public static bool KnownType( System.Type type )
        {
            // Lists the same five types that CreateInstance(farmCmo, args, type) accepts; both
            // must change together.
            return
                type == typeof( App ) ||
                type == typeof( AppFolder ) ||
                type == typeof( ServerFolder ) ||
                type == typeof( Server ) ||
                type == typeof( Farm );

        }

        public static bool KnownType( string key )
        {
            return key != null && key.StartsWith( "Admin:", System.StringComparison.InvariantCulture );
        }
        #endregion

        #region Inner Class
        private static class InnerFactory<TKeyedObject> where TKeyedObject : KeyedObject
        {
            public static CpsEventArgs CreateInstance( FarmCmo farmCmo, CpsObjectType objectType, object args )
            {
                // Tries Added, Changed, Deleted, then Moved, and the first class that matches
                // fixes the event type. Null or unrecognised args reach the ArgumentException.
                ObjectAddedEventArgs addedArg = args as ObjectAddedEventArgs;
                if( addedArg != null )
                    return CpsEventArgs<TKeyedObject, ObjectAddedEventArgs>.CreateInstance( farmCmo, objectType, CpsEventType.Added, addedArg );

                ObjectChangedEventArgs changedArgs = args as ObjectChangedEventArgs;
                if( changedArgs != null )
                    return CpsEventArgs<TKeyedObject, ObjectChangedEventArgs>.CreateInstance( farmCmo, objectType, CpsEventType.Changed, changedArgs );

                ObjectDeletedEventArgs deletedArgs = args as ObjectDeletedEventArgs;
                if( deletedArgs != null )
                    return CpsEventArgs<TKeyedObject, ObjectDeletedEventArgs>.CreateInstance( farmCmo, objectType, CpsEventType.Deleted, deletedArgs );

                ObjectMovedEventArgs movedArgs = args as ObjectMovedEventArgs;
                if( movedArgs != null )
                    return CpsEventArgs<TKeyedObject, ObjectMovedEventArgs>.CreateInstance( farmCmo, objectType, CpsEventType.Moved, movedArgs );

                throw new System.ArgumentException( "args must be a known action type", "args" );
            }
        }
        #endregion
    }
}
