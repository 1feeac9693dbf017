/*
 * Holds an immutable caption-and-link pair with value equality. Two instances are equal when both
 * strings match, including when both are null, and the hash code agrees with that rule.
 */
using System;
using Obrotro.WI.Configuration.UI;
namespace Obrotro.WI.ConfigLibraryImpl.UI
{
    public class InstallCaption : IInstallCaption
    {
        private string caption;
        private string link;

        public InstallCaption(string c, string l)
        {
            caption = c;
            link = l;
        }

        public virtual String Caption
        {
            get
            {
                return caption;
            }
        }

        public virtual String Link
        {
            get
            {
                return link;
            }
        }

        public override String ToString()
        {
            return caption + ":" + link;
        }

        public override int GetHashCode()
        {
            // A null part hashes as 0. Because of the XOR, a caption equal to its link gives 0, so
            // ("a","a") hashes the same as (null,null).
            int h = caption == null ? 0 : caption.GetHashCode();
            int l = link == null ? 0 : link.GetHashCode();

            return h ^ l;
        }

        public override bool Equals(Object o)
        {
            // The is test lets instances of derived classes compare equal to a plain
            // InstallCaption. The string comparisons below are ordinal and case-sensitive.
            if ( (o == null) || !(o is InstallCaption) ) return false;

            InstallCaption i = (InstallCaption)o;
            bool c = false, l = false;
            if ( caption == null ) 
            {
                c = (i.caption == null);
            } 
            else 
            {
                c = caption.Equals(i.caption);
            }

            if ( link == null ) 
            {
                l = (i.link == null);
            } 
            else 
            {
                l = link.Equals(i.link);
            }

            if ( c )
            {
                return l;
            }

            return false;
        }
    }
}
