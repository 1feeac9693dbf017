namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// Selects the days of the week that will be used for the weekly schedule recurrence.
    /// </summary>
    public class RPDaysOfWeekSelector {
        /// <summary>
        /// Every day defaults to false, so a new selector selects no day at all. Each flag is
        /// independent of the others.
        /// </summary>
        private bool _friday;
        private bool _monday;
        private bool _saturday;
        private bool _sunday;
        private bool _tuesday;
        private bool _thursday;
        private bool _wednesday;

        /// <summary>
        /// Indicates whether a report should be executed on Friday
        /// </summary>
        public bool Friday {
            get { 
                return _friday;
            }
            set {
                 _friday = value;
             }
         }

        /// <summary>
        /// Indicates whether a report should be executed on Monday.
        /// </summary>
        public bool Monday {
            get { 
                return _monday;
            }
            set { 
                _monday = value;
            }
        }

        /// <summary>
        /// Indicates whether a report should be executed on Saturday.
        /// </summary>
        public bool Saturday {
            get { 
                return _saturday;
            }
            set {
                 _saturday = value;
            }
        }

        /// <summary>
        /// Indicates whether a report should be executed on Sunday.
        /// </summary>
        public bool Sunday {
            get { 
                return _sunday;
            }
            set {
                 _sunday = value;
            }
        }

        /// <summary>
        /// Indicates whether a report should be executed on Tuesday.
        /// </summary>
        public bool Tuesday {
            get { 
                return _tuesday;
            }
            set { 
                _tuesday = value;
            }
        }

        /// <summary>
        /// Indicates whether a report should be executed on Thursday.
        /// </summary>
        public bool Thursday {
            get { 
                return _thursday;
            }
            set { 
                _thursday = value;
            }
        }

        /// <summary>
        /// Indicates whether a report should be executed on Wednesday.
        /// </summary>
        public bool Wednesday {
            get { 
                return _wednesday;
            }
            set { 
                _wednesday = value;
            }
        }
    }
}
