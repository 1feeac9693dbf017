/*
 * An editable UI-side copy of an SDK HmrTest whose State records the change still to be applied.
 * Tests loaded from the SDK start with None and copies start with Add. ConvertToSDK walks a list
 * and applies each pending Add, Delete or Modify to the SDK collection. It finds existing SDK
 * tests by the name remembered when the test was loaded or last written. After a test is written
 * its state returns to None. The list-view conversion stores the test in Tag, so
 * ConvertFromListView returns the same instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Globalization;

using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Servers;

namespace Obrotro.CMI.PSE.Utils.Hmr
{
    public class HmrTest
    {
        #region Constants
        /// <summary>
        /// Interval, timeout and threshold defaults for tests created with the parameterless
        /// constructor.
        /// </summary>
        private const int defaultInterval = 60;
        private const int defaultTimeout  = 300;
        private const int defaultThreshold = 3;
        #endregion

        #region Operation Enum

        public enum Operation
        {
            None,
            Add,
            Modify,
            Delete,
        }

        #endregion

        #region Properties
        /// <summary>
        /// Starts as None, the enum's first member, until a constructor or caller sets it.
        /// </summary>
        private Operation  m_operation;
        private HmrTestAction m_action;

        private string m_name = string.Empty;
        private string m_descripion = string.Empty;
        private string m_path = string.Empty;
        private string m_args = string.Empty;
        private int    m_interval = defaultInterval;
        private int    m_timeout = defaultTimeout;
        private int    m_threshold = defaultThreshold;

        /// <summary>
        /// Name of the SDK test this instance maps to, kept apart from Name so a rename can still
        /// find the original. It stays null for new tests and copies.
        /// </summary>
        private string m_sdkTestName;
        #endregion

        #region Constructors
        public HmrTest()
        {
            // Requires the shared action table to hold ID 0; otherwise the dictionary indexer
            // throws.
            m_action = HmrTestAction.Actions[0];
        }

        /// <summary>
        /// The SDK name is not copied and the state is Add, so applying the copy creates a new SDK
        /// test instead of altering the source.
        /// </summary>
        public HmrTest( HmrTest inTest )
        {
            if( inTest == null )
                throw new ArgumentNullException( "inTest" );

            Name        = inTest.Name;
            Path        = inTest.Path;
            Args        = inTest.Args;
            Description = inTest.Description;
            Interval    = inTest.Interval;
            Threshold   = inTest.Threshold;
            Timeout     = inTest.Timeout;
            m_action    = inTest.Action;
            State       = Operation.Add;
        }

        public HmrTest( Obrotro.CpsSdk.Servers.HmrTest inTest )
        {
            if( inTest == null )
                throw new ArgumentNullException( "inTest" );

            Name        = inTest.Name;
            Path        = inTest.RelativeTestPath;
            Args        = inTest.Arguments;
            Description = inTest.Description;
            Interval    = inTest.Interval;
            Threshold   = inTest.Threshold;
            Timeout     = inTest.Timeout;
            // An unknown ID gets a generic action, which is also added to the shared table.
            m_action    = HmrTestAction.GetAction( inTest.ActionId );
            m_sdkTestName = inTest.Name;
            State       = Operation.None;
        }
        #endregion

        #region Accessors
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        public string Args
        {
            get { return m_args; }
            set { m_args = value; }
        }

        public string Description
        {
            get { return m_descripion; }
            set { m_descripion = value; }
        }

        public int Interval
        {
            get { return m_interval; }
            set { m_interval = value; }
        }

        public int Threshold
        {
            get { return m_threshold; }
            set { m_threshold = value; }
        }

        public int Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        public HmrTestAction Action
        {
            get { return m_action; }
            set { m_action = value; }
        }

        public Operation State
        {
            get { return m_operation; }
            set { m_operation = value; }
        }

        #endregion

        #region Conversions

        // Updates the matching test in the SDK collection
        private void Update( HmrTestCollection testCollection )
        {
            // Nothing is written when no SDK test carries the remembered name.
            Obrotro.CpsSdk.Servers.HmrTest sdkTest = GetSDKTest( testCollection );
            if( sdkTest != null )
            {
                Update( sdkTest );
            }

        }

        // Finds the SDK test this test was created from
        private Obrotro.CpsSdk.Servers.HmrTest GetSDKTest( HmrTestCollection testCollection )
        {
            // Linear search; the first SDK test whose name equals the remembered one wins, and
            // null is returned if none does.
            foreach( Obrotro.CpsSdk.Servers.HmrTest sdkTest in testCollection )
            {
                if( sdkTest.Name == m_sdkTestName )
                {
                    return sdkTest;
                }
            }
            return null;
        }

        private void Update( Obrotro.CpsSdk.Servers.HmrTest inTest )
        {
            inTest.Name = Name;
            inTest.RelativeTestPath = Path;
            inTest.Arguments = Args;
            inTest.Description = Description;
            inTest.Threshold = Threshold;
            inTest.Timeout = Timeout;
            inTest.Interval = Interval;
            inTest.ActionId = Action.Id;
            // Remembers the written name and resets the state, so a second ConvertToSDK pass does
            // not apply the change again.
            m_sdkTestName = inTest.Name;
            State = Operation.None;
        }

        #endregion

        #region List View

        public static explicit operator ListViewItem( HmrTest test )
        {
            if( test == null )
                throw new ArgumentNullException( "test" );

            CultureInfo ci = CultureInfo.CurrentCulture;

            // Columns are name, interval, threshold, timeout, path joined to args with no
            // separator, action text and description. Path "t.exe" with Args "-q" shows "t.exe-q".
            // Numbers use the current culture.
            ListViewItem viewItem = new ListViewItem( new string[]
                { test.Name,
                  test.Interval.ToString( ci ),
                  test.Threshold.ToString( ci ),
                  test.Timeout.ToString( ci ),
                  test.Path + test.Args,
                  test.Action.ToString(),
                  test.Description } );

            // Tag carries the test itself, which ConvertFromListView reads back.
            viewItem.Tag = test;
            return viewItem;
        }

        public static HmrTest ConvertFromListView( ListViewItem item )
        {
            if( item == null )
                throw new ArgumentNullException( "item" );
            // Tag must hold an HmrTest, as set by the explicit conversion; otherwise the cast
            // throws.
            return (HmrTest)item.Tag;
        }

        #endregion

        #region SDK
        public static ReadOnlyCollection<HmrTest> ConvertFromSDK( HmrTestCollection hcaTests )
        {
            // One new test per SDK entry, each with state None and its SDK name remembered.
            List<HmrTest> tests = new List<HmrTest>();
            foreach( Obrotro.CpsSdk.Servers.HmrTest sdkTest in hcaTests )
            {
                tests.Add( new HmrTest( sdkTest ) );
            }

            return new ReadOnlyCollection<HmrTest>( tests );
        }

        /// <summary>
        /// Copies the SDK action IDs into a read-only list, keeping their order.
        /// </summary>
        public static ReadOnlyCollection<int> ConvertFromSDK( ValueCollection<int> hcaActions )
        {
            List<int> actions = new List<int>();
            foreach( int action in hcaActions )
            {
                actions.Add( action );
            }
            return new ReadOnlyCollection<int>( actions );
        }

        public static void ConvertToSDK( HmrTestCollection sdkTests, ReadOnlyCollection<HmrTest> pseTests )
        {
            foreach( HmrTest pseTest in pseTests )
            {
                // Tests in state None fall through every case and are left untouched.
                switch( pseTest.State )
                {
                    case HmrTest.Operation.Add:
                        {
                            // AddNew creates the SDK entry, and Update fills it and records its
                            // name.
                            Obrotro.CpsSdk.Servers.HmrTest hTest = sdkTests.AddNew();
                            pseTest.Update( hTest );
                            break;
                        }

                    case HmrTest.Operation.Delete:
                        {
                            // Deletion also finds the SDK test by remembered name, so a test that
                            // never reached the SDK removes nothing.
                            Obrotro.CpsSdk.Servers.HmrTest sdkTest = pseTest.GetSDKTest( sdkTests );
                            if( sdkTest != null )
                            {
                                sdkTests.Remove( sdkTest );
                            }
                            break;
                        }

                    case HmrTest.Operation.Modify:
                        {
                            // The lookup uses the old remembered name, so a renamed test still
                            // updates its original SDK entry.
                            pseTest.Update( sdkTests );
                            break;
                        }
                }
            }
        }
        #endregion
    }
}
