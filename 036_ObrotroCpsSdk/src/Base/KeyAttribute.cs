/*
 * Marks a property as a key of its class, at most once per property; TypedKeyBase reads it by
 * reflection, and Primary, false by default, flags the primary key.
 */
using System;
using System.Runtime.InteropServices;

using Obrotro.CpsSdk.Framework;
using Obrotro.CpsSdk.Localisation;

namespace Obrotro.CpsSdk.Base
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    [ComVisible(false)]
    public sealed class KeyAttribute : Attribute
    {
        private bool m_primary = false;

        public bool Primary
        {
            set { m_primary = value; }
            get { return m_primary; }
        }
    }
}
