/*
 * Represents one SMA alert configuration variable as an alert type GUID plus a key, and converts
 * between that pair and the text form Alerts["<guid>"].<key>. Parse reads the pair out of a name
 * and ToString builds it back, and value equality lets callers compare a parse result with Empty
 * to spot a failed parse.
 */
using System;
using System.Text.RegularExpressions;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes;
using Obrotro.SMA;

namespace Obrotro.CMI.KnowledgeBaseExtension.Types
{
    public struct AlertVariable
    {
        #region Static Fields
        /// <summary>
        /// Marks "no variable": Guid.Empty with a null key. Parse returns it when nothing matches,
        /// and ToString turns it into an empty string.
        /// </summary>
        public static AlertVariable Empty = new AlertVariable(Guid.Empty, null);
        /// <summary>
        /// The match is not anchored, so the pattern can sit inside a longer name; braces around
        /// the GUID are optional, and the key is one run of word characters that ends at the first
        /// non-word character.
        /// </summary>
        private static readonly Regex c_regex = new Regex(@"Alerts\[""(?'Guid'\{?[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}\}?)""\]\.(?'Key'\w+)", RegexOptions.Singleline | RegexOptions.Compiled);
        #endregion

        #region Constructors
        public AlertVariable(Guid guid, string key)
        {
            m_guid = guid;
            m_key = key;
        }
		#endregion

        #region Properties
        public Guid Guid
        {
            get { return m_guid; }
            set { m_guid = value; }
        }
        public string Key
        {
            get { return m_key; }
            set { m_key = value; }
        }


        #endregion

        #region Public Methods
        public static bool operator ==(AlertVariable a, AlertVariable b)
        {
            return a.Equals( b );
        }

		public static bool operator !=( AlertVariable a, AlertVariable b )
		{
			return !a.Equals( b );
		}

		public override bool Equals( object obj )
        {
            return ( obj is AlertVariable ) ? Equals( (AlertVariable) obj ) : false;
        }

        public bool Equals( AlertVariable alertVariable )
        {
            if( Guid == alertVariable.Guid && Key == alertVariable.Key )
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            // A null key adds nothing, so Empty hashes the same as Guid.Empty alone.
            return Key == null ? Guid.GetHashCode() : Guid.GetHashCode() ^ Key.GetHashCode();
        }

        public static AlertVariable Parse( string name )
        {
            Match m = c_regex.Match( name );
            // new Guid accepts both the braced and the unbraced forms that the pattern allows.
            return m.Success ? new AlertVariable( new Guid( m.Groups["Guid"].Value ), m.Groups["Key"].Value ) : Empty;
        }

        public override string ToString()
        {
			if( this != Empty )
				return "Alerts[\"" + Guid.ToString() + "\"]." + Key;
			return "";
        }
        #endregion

        #region Data Members
        private Guid m_guid;
        private string m_key;
        #endregion
    }
}
