/*
 * Pairs an action ID with display text, kept in one shared table keyed by ID that is built on
 * first use. The table comes from resources: an index string of colon-separated IDs names the
 * per-ID text entries. If the fetched index text still contains "ActionIndex", the resource counts
 * as absent and five fixed default actions are used instead. Looking up an unknown ID creates an
 * action with generic text and adds it to the table, so later lookups return the same instance.
 * ToString returns the display text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Utils.Hmr
{
    public class HmrTestAction
    {
        #region Action Lookup

        /// <summary>
        /// Shared by all callers and filled on the first read of Actions.
        /// </summary>
        private static Dictionary<Int32, HmrTestAction> m_actions;

        private string m_string;
        private Int32 m_ID;

        public HmrTestAction( string text, Int32 actionId )
        {
            m_string = text;
            m_ID     = actionId;
        }

        public override string ToString()
        {
            return m_string;
        }

        public Int32 Id
        {
            get { return m_ID; }
        }

        /// create a new generic action if it doesn't exist
        public static HmrTestAction GetAction( Int32 actionId )
        {
            // Known IDs return the shared instance; unknown ones are created once and then cached
            // by CreateGeneric.
            if( Actions.ContainsKey( actionId ) )
            {
                return Actions[actionId];
            }

            return CreateGeneric( actionId );
        }

        /// convert an array of ints into an array of 
        /// HmrTestActions
        public static object[] ConvertActions( ReadOnlyCollection<int> actionIds )
        {
            // Keeps input order and sends each ID through GetAction, so unknown IDs are added to
            // the shared table.
            List<HmrTestAction> actions = new List<HmrTestAction>();
            foreach( int i in actionIds )
            {
                actions.Add( GetAction( i ) );
            }

            return actions.ToArray();
        }

        // Load the action list from the resources.
        // Fall back to hard coded list if the index is missing.
        #region Load Defaults

        public static Dictionary<Int32, HmrTestAction> Actions
        {
            get
            {
                // The table is built only once; later calls, including CreateGeneric's additions,
                // see the same dictionary.
                if( m_actions == null )
                {
                    m_actions = Load();
                }
                return m_actions;
            }
        }

        internal static Dictionary<Int32, HmrTestAction> Load()
        {
            string actionIndex = ResString.Get( PSESubsystem.HMRUI, "$ActionIndex" );
            // Text still containing "ActionIndex" is taken to mean the index resource was not
            // found.
            if( actionIndex.Contains( "ActionIndex" ) )
            {
                return LoadDefaultActions();
            }
            Dictionary<int, HmrTestAction> actionDictionary = new Dictionary<int, HmrTestAction>();
            // An index of "0:1:5" leads to the resource keys $Action0, $Action1 and $Action5.
            string[] actionIndexes = actionIndex.Split( new char[] { ':' } );
            foreach( string actionKey in actionIndexes )
            {
                string key = "$Action" + actionKey;
                string value = ResString.Get( PSESubsystem.HMRUI, key );
                // Text containing "PSE_Hmr_Action" is treated as a missing entry and skipped. That
                // ID later gets generic text through GetAction.
                if( !value.Contains( "PSE_Hmr_Action" ) )
                {
                    // int.Parse throws on a non-numeric piece, such as the empty piece a trailing
                    // colon produces. A repeated ID makes Dictionary.Add throw.
                    actionDictionary.Add( int.Parse( actionKey, CultureInfo.CurrentCulture ),
                        new HmrTestAction( value, int.Parse( actionKey, CultureInfo.CurrentCulture ) ) );
                }
            }
            return actionDictionary;
        }

        private static Dictionary<int, HmrTestAction> LoadDefaultActions()
        {
            // The fallback table, with IDs 0 to 4 and text from the HRESOURCES subsystem.
            return new Dictionary<int, HmrTestAction>()
                {
                    { 0, new HmrTestAction( ResString.Get( PSESubsystem.HRESOURCES, "$HcaAction0" ), 0 ) },
                    { 1, new HmrTestAction( ResString.Get( PSESubsystem.HRESOURCES, "$HcaAction1" ), 1 ) },
                    { 2, new HmrTestAction( ResString.Get( PSESubsystem.HRESOURCES, "$HcaAction2" ), 2 ) },
                    { 3, new HmrTestAction( ResString.Get( PSESubsystem.HRESOURCES, "$HcaAction3" ), 3 ) },
                    { 4, new HmrTestAction( ResString.Get( PSESubsystem.HRESOURCES, "$HcaAction4" ), 4 ) },
                };
        }

        internal static HmrTestAction CreateGeneric( Int32 actionId )
        {
            // The ID is passed along with the generic resource key, so each generic action's text
            // is built from its ID.
            string actionText = ResString.Get( PSESubsystem.HRESOURCES, "$HcaActionGeneric", actionId );
            HmrTestAction action = new HmrTestAction( actionText, actionId );
            // Add throws if the ID is already present, so this relies on GetAction having checked
            // first.
            Actions.Add( actionId, action );
            return action;
        }

        #endregion

        #endregion
    }
}
