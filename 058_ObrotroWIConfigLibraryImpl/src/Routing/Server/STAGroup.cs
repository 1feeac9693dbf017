/*
 * Holds the settings for one group: a load-balancing flag, a bypass duration and a list of URL
 * strings, with no validation on any of them. The field initializers set the starting values: load
 * balancing on and a duration of 3600.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Obrotro.WI.Configuration.Routing.Server;

namespace Obrotro.WI.ConfigLibraryImpl.Routing.Server
{
    public class STAGroup : ISTAGroup
    {
        internal const bool DEFAULT_USE_LOAD_BALANCING = true;
        internal const int BYPASS_DURATION_UNIT = 60;
        internal const int DEFAULT_BYPASS_DURATION = 3600;

        private ArrayList staURLs;
        private bool useLoadBalancing = true;
        private int bypassDuration = DEFAULT_BYPASS_DURATION;
        
        public STAGroup()
        {
            staURLs = new ArrayList();
        }

        #region ISTAGroup Members
                  
        public virtual bool UseLoadBalancing
        {
            get 
            { 
                return useLoadBalancing; 
            }
            set 
            {
                useLoadBalancing = value;
            }
        }

        public virtual int BypassDuration
        {
            get
            {
                return bypassDuration;
            }
            set
            {
                bypassDuration = value;
            }
        }

        /// <summary>
        /// The getter returns the live ArrayList, so callers can change it in place. The setter
        /// works differently and builds a new copy.
        /// </summary>
        public virtual IEnumerable STAURLs
        {
            get
            {
                return staURLs;
            }
            set
            {
                ArrayList arr = new ArrayList();
                // The String loop variable casts each element. A non-string item throws
                // InvalidCastException and a null argument throws; in both cases staURLs keeps its
                // old list.
                foreach (String sta in value)
                {
                    arr.Add(sta);
                }
                staURLs = arr;
            }
        }
        #endregion
    }
}
