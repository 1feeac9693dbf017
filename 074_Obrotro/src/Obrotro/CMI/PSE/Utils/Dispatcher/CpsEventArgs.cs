/*
 * Event arguments that batch SDK object notifications for one farm, so a dispatcher can merge and
 * de-duplicate them. The abstract base holds the farm, object type and event type, and compares
 * batches on those plus a subclass-specific AreEqual. The generic subclass keeps a list of
 * CpsEvent items, each wrapping one SDK event argument and pointing back to its batch.
 * CpsAlertEventArgs instead merges alert collections and always reports one item. A batch starts
 * with the single event given to its constructor. Add appends copies of another batch's events
 * that are re-parented to this batch.
 */
using System.Collections;
using System.Collections.Generic;

using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Events;
using Obrotro.CpsSdk.Base;

namespace Obrotro.CMI.PSE.Utils.Dispatcher
{
    // Base Class for a wrapped Collection of CpsEvents each of which contain sdk update events
    public abstract class CpsEventArgs : System.EventArgs
    {
        #region Member Variables
        /// <summary>
        /// Set only by the constructor and exposed read-only, so a batch's farm, object type and
        /// event type never change.
        /// </summary>
        FarmCmo m_farmCmo;
        CpsObjectType m_objectType;
        CpsEventType m_eventType;
        
        #endregion

        #region Public abstract methods, return type specific types

        public abstract void Add( CpsEventArgs item );
        public abstract void RemoveDups( CpsEventArgs other );
        public abstract IEnumerator GetEnumerator();
        public abstract int Count { get; }

        #endregion

        #region Abstract methods to be implemented by derived classes

        protected abstract bool AreEqual( CpsEventArgs other );

        #endregion

        #region Constructor

        protected CpsEventArgs( FarmCmo farmCmo, CpsObjectType objectType, CpsEventType eventType )
        {
            m_farmCmo = farmCmo;
            m_objectType = objectType;
            m_eventType = eventType;
        }

        #endregion

        #region Sealed utility methods common to all derived classes

        public FarmCmo FarmCmo
        {
            get { return m_farmCmo; }
        }

        public CpsEventType EventType
        {
            get { return m_eventType; }
        }

        public CpsObjectType ObjectType
        {
            get { return m_objectType; }
        }

        public override bool Equals( object obj )
        {
            CpsEventArgs other = obj as CpsEventArgs;
            if( other == null ) return false;

            // Farms are matched by Name, not by reference, and AreEqual only runs after the three
            // shared fields agree.
            return ( this.FarmCmo.Name == other.FarmCmo.Name ) &&
                   ( this.ObjectType == other.ObjectType ) &&
                   ( this.EventType == other.EventType ) &&
                   this.AreEqual( other );
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// Wrapper around batches of CpsEvents.
    /// </summary>
    /// <typeparam name="TKeyedObject">The type of the affected object</typeparam>
    /// <typeparam name="TEventArg">The type of the sdk event arguments</typeparam>
    public class CpsEventArgs<TKeyedObject, TEventArg> : CpsEventArgs where TKeyedObject : KeyedObject where TEventArg : System.EventArgs, IKeyedObjectEventArgs
    {
        #region Public Static methods

        public static CpsEventArgs<TKeyedObject, TEventArg> CreateInstance( FarmCmo farmCmo, CpsObjectType objectType, CpsEventType eventType, TEventArg eventArg )
        {
            // The constructor is protected, so this is the public way to build a one-event batch.
            return new CpsEventArgs<TKeyedObject, TEventArg>( farmCmo, objectType, eventType, eventArg );
        }

        #endregion

        #region Constructor

        protected CpsEventArgs( FarmCmo farmCmo, CpsObjectType objectType, CpsEventType eventType, TEventArg eventArg )
            : base(farmCmo, objectType, eventType)
        {
            // The first item is the event the batch was created for; AreEqual compares batches
            // through it.
            m_batchItems.Add( new CpsEvent<TKeyedObject, TEventArg>( this, eventArg ) );
        }

        #endregion

        #region Utility Methods

        protected override bool AreEqual( CpsEventArgs other )
        {
            CpsEventArgs<TKeyedObject, TEventArg> otherEvents = other as CpsEventArgs<TKeyedObject, TEventArg>;
            if( otherEvents == null ) return false;

            // Uses CpsEvent's ==, which compares From and To keys only for moved events and is
            // always true otherwise. Two Changed batches about different objects therefore still
            // count as equal here.
            return this.m_batchItems[ 0 ] == otherEvents.m_batchItems[ 0 ];
        }

        #endregion

        #region Member Variables

        // the actual list of CpsEvents
        List<CpsEvent<TKeyedObject, TEventArg>> m_batchItems = new List<CpsEvent<TKeyedObject,TEventArg>>();

        #endregion

        #region Public CpsEventArgs implementation

        /// <summary>
        /// Add an item to the batch.  The item to add must be a CpsEventArgs of the same type
        /// as this; otherwise an ArgumentException is thrown.
        /// </summary>
        /// <param name="item"></param>
        public override void Add( CpsEventArgs item )
        {
            // A batch of a different generic instantiation, even with the same keyed type, is
            // rejected.
            if( !(item is CpsEventArgs<TKeyedObject, TEventArg>) )
            {
                throw new System.ArgumentException( "Can't add this type of item, wrong type of CpsEventArgs<T,U>", "item" );
            }

            foreach( CpsEvent<TKeyedObject, TEventArg> i in item )
            {
                // Each SDK argument is wrapped in a new CpsEvent parented to this batch, so
                // CpsObject uses this batch's farm and event type.
                m_batchItems.Add( new CpsEvent<TKeyedObject, TEventArg>( this, i.CpsEventArg ) );
            }
        }

        /// <summary>
        /// If this instance contains any instances that are also in the other
        /// CpsEventArgs instance, remove them.
        /// </summary>
        /// <param name="other"></param>
        public override void RemoveDups( CpsEventArgs other )
        {
            // Items are only removed when the two batches' first events match. Each item of other
            // then removes every matching item here.
            if( this.AreEqual( other ) )
            {
                foreach( CpsEvent<TKeyedObject, TEventArg> otherItem in other )
                {
                    for( int i = 0; i < this.m_batchItems.Count; i++ )
                    {
                        CpsEvent<TKeyedObject, TEventArg> myItem = this.m_batchItems[ i ];
                        // For non-move arguments == is always true, so the TypedKey comparison
                        // does the actual matching.
                        if( myItem == otherItem && myItem.TypedKey == otherItem.TypedKey )
                        {
                            // The decrement re-examines the slot that the removal shifted down. In
                            // [A, B] with A matching, i goes 0, then -1, then 0, so B is checked.
                            this.m_batchItems.RemoveAt( i-- );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get an enumerator to enumerate over a collection of CpsEvent{TKeyedObject, TEventArg}
        /// </summary>
        /// <returns></returns>
        public override IEnumerator GetEnumerator()
        {
            return m_batchItems.GetEnumerator();
        }

        /// <summary>
        /// Get the number of events in this instance
        /// </summary>
        public override int Count
        {
            get { return m_batchItems.Count; }
        }

        #endregion
    }

    // a single CpsEvent
    public class CpsEvent<TKeyedObject, TEventArg> where TKeyedObject : KeyedObject where TEventArg : System.EventArgs, IKeyedObjectEventArgs
    {
        #region Constructor and Member Variables
        /// <summary>
        /// The owning batch, used by CpsObject for the event type and the farm connection.
        /// </summary>
        CpsEventArgs m_parent;
        TEventArg    m_eventArg;

        // the comparison is chosen once here to avoid decision points
        // on each call to the comparison func
        private delegate bool IsEqualDelegate( object lhs, object rhs );
        /// <summary>
        /// Chosen by the constructor from TEventArg and used by the == operator.
        /// </summary>
        IsEqualDelegate                 m_isEqual;

        public CpsEvent( CpsEventArgs parent, TEventArg eventArg )
        {
            m_parent        = parent;
            m_eventArg      = eventArg;

            // Exact type test: only ObjectMovedEventArgs batches compare keys; every other
            // argument type gets the always-true comparison.
            if( typeof( TEventArg ) == typeof( ObjectMovedEventArgs ) )
            {
                m_isEqual = new IsEqualDelegate( IsMoveEqual );
            }
            else
            {
                m_isEqual = new IsEqualDelegate( IsAlwaysTrue );
            }
        }
        #endregion

        #region Public Properties

        public TEventArg CpsEventArg
        {
            get { return m_eventArg; }
        }

        public TKeyedObject CpsObject
        {
            get
            {
                // A deleted object cannot be fetched, so this throws for Deleted batches.
                // Otherwise each access asks the farm's connection for the object by key.
                if( Parent.EventType == CpsEventType.Deleted )
                {
                    throw new System.InvalidOperationException( "Cannot get the CpsObject from a delete operation" );
                }
                return Parent.FarmCmo.CpsConnection.GetObject<TKeyedObject>( TypedKey );
            }
        }

        public TypedKey<TKeyedObject> TypedKey
        {
            // Going through object lets the compiler accept the conversion. At run time the cast
            // throws if the key is not a TypedKey of TKeyedObject.
            get { return (TypedKey<TKeyedObject>)(object)m_eventArg.TypedKey; }
        }

        #endregion

        #region Object Overrides

        public static bool operator ==( CpsEvent<TKeyedObject, TEventArg> lhs, CpsEvent<TKeyedObject, TEventArg> rhs )
        {
            // The left operand's chosen comparison decides the result.
            return lhs.m_isEqual.Invoke( lhs, rhs );
        }

        public static bool operator !=( CpsEvent<TKeyedObject, TEventArg> lhs, CpsEvent<TKeyedObject, TEventArg> rhs )
        {
            return !( lhs == rhs );
        }

        public override bool Equals( object obj )
        {
            CpsEvent<TKeyedObject, TEventArg> other = obj as CpsEvent<TKeyedObject, TEventArg>;

            // Casting to object makes this a reference null test instead of a call to the
            // overloaded ==, which would dereference null.
            if( (object)other == null ) return false;

            return ( this == other );
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion


        private CpsEventArgs Parent
        {
            get { return m_parent; }
        }

        #region Delegates
        private bool IsAlwaysTrue( object lhs, object rhs )
        {
            return true;
        }

        private bool IsMoveEqual( object lhs, object rhs )
        {
            // The casts succeed only when TEventArg is ObjectMovedEventArgs. Any exception is
            // reported through the exception service and counted as not equal.
            try
            {
                CpsEvent<TKeyedObject, ObjectMovedEventArgs> myItem    = (CpsEvent<TKeyedObject, ObjectMovedEventArgs>)lhs;
                CpsEvent<TKeyedObject, ObjectMovedEventArgs> otheritem = (CpsEvent<TKeyedObject, ObjectMovedEventArgs>)rhs;

                return myItem.CpsEventArg.FromKey == otheritem.CpsEventArg.FromKey &&
                    myItem.CpsEventArg.ToKey == otheritem.CpsEventArg.ToKey;
            }
            catch( System.Exception e )
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException( e );
                return false;
            }


        }
        #endregion

    }

    /// <summary>
    /// A batch of alerts for a farm, with object type Alert and event type Alerted; all alerts
    /// share one collection.
    /// </summary>
    public class CpsAlertEventArgs : CpsEventArgs
    {
        #region Member Variables
        Obrotro.CMI.CmiInterface.CollectionOfIAlert2 m_alerts;
        #endregion
        #region Constructor

        public CpsAlertEventArgs( FarmCmo farmCmo, Obrotro.CMI.CmiInterface.CollectionOfIAlert2 alerts )
            : base( farmCmo, CpsObjectType.Alert, CpsEventType.Alerted )
        {
            m_alerts = alerts;
        }


        #endregion

        #region Public Implementation of CpsEventArgs

        public override void Add( CpsEventArgs item )
        {
            // Only alert batches can be merged; any other batch type throws.
            CpsAlertEventArgs alertItem = item as CpsAlertEventArgs;
            if( alertItem == null )
            {
                throw new System.InvalidOperationException( "Should never happen." );
            }
            // Appends into the collection passed to the constructor, so that collection object
            // itself grows.
            m_alerts.AddRange( alertItem.Alerts );
        }

        /// <summary>
        /// Alert batches never drop anything as duplicates.
        /// </summary>
        public override void RemoveDups( CpsEventArgs other )
        {
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            // Yields the whole alert collection as one element, matching Count of 1.
            yield return this.Alerts;
        }

        public override int Count
        {
            get { return 1; }
        }

        protected override bool AreEqual( CpsEventArgs other )
        {
            // Any two alert batches are equal here, so the base Equals reduces to comparing farm
            // names.
            return other is CpsAlertEventArgs;
        }
        #endregion

        #region Public Properties
        public Obrotro.CMI.CmiInterface.CollectionOfIAlert2 Alerts
        {
            get { return m_alerts; }
        }
        #endregion

    }
}
