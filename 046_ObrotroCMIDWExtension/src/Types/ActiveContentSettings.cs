/*
 * Holds display settings for one or two metric bars and converts them to and from a byte array.
 * ActiveContentBarSettings keeps a counter, colour, scale, names, refresh interval and format, and
 * checks the counter and scale as they are set. ActiveContentSettings pairs a left bar with an
 * optional right bar and tracks how many bars there are. The two Convert methods form a round trip
 * through BinaryFormatter, with a binder on the reading side that maps types to this assembly.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.DWExtension.Types
{    
    [Serializable()]
    public class ActiveContentBarSettings
    {
        public const int c_MaxDisplayNameLength = 30;
        MetricCounter m_MetricCounter;
        // Scale factor, kept between 1E-7 and 1E+7
        double m_ScaleFactor;
        Color m_BarColor;
        string m_LegendToolTipText;
        string m_DisplayName;
        int m_RefreshInterval;
        MetricValueFormat.FormatType m_FormatType;



        /// <summary>
        /// Goes through the property setters, so a null metric throws ArgumentNullException and the
        /// scale is clamped; the tooltip text and format type have no setters and are written
        /// straight to their fields.
        /// </summary>
        public ActiveContentBarSettings(MetricCounter metric, Color barColor, double scaleFactor, string displayName, string legendToolTipText, int refreshInterval, MetricValueFormat.FormatType formatType)
        {
            MetricCounter = metric;
            BarColor = barColor;
            ScaleFactor = scaleFactor;
            DisplayName = displayName;
            m_LegendToolTipText = legendToolTipText;
            RefreshInterval = refreshInterval;
            m_FormatType = formatType;
        }
        private ActiveContentBarSettings()
        {
        }


        public Color BarColor
        {
            get
            {
                return m_BarColor;
            }
            set
            {
                m_BarColor = value;
            }
        }

        public double ScaleFactor
        {
            get
            {
                return m_ScaleFactor;
            }
            set
            {
                // Values above the range become 1e+07 and values below it become 1e-07, even when
                // MetricScale does not list them. Within the range a value is kept only if
                // MetricScale lists it, otherwise MetricScale.Default is stored. For example 5e8
                // is stored as 1e+07, and 0 or any negative value as 1e-07.
                if (value > 1e+07)
                {
                    // Don't scale any data larger than 1 E+7
                    m_ScaleFactor = 1e+07;
                }
                else if (value < 1e-07)
                {
                    // Don't scale any data smaller than 1 E-7
                    m_ScaleFactor = 1e-07;
                }
                else if (MetricScale.IndexOf(value) != -1)
                {
                    m_ScaleFactor = value;
                }
                else
                {
                    m_ScaleFactor = MetricScale.Default;
                }
            }

        }

        public MetricCounter MetricCounter
        {
            get
            {
                return m_MetricCounter;
            }
            set
            {
                // A bar without a counter is rejected, also when the counter comes through the
                // constructor.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                m_MetricCounter = value;
            }
        }
        public string DisplayName
        {
            get
            {
                return m_DisplayName;
            }
            set
            {
                m_DisplayName = value;
            }
        }

        public string LegendToolTipText
        {
            get
            {
                return m_LegendToolTipText;
            }
        }

        public int RefreshInterval
        {
            get
            {
                return m_RefreshInterval;
            }
            set
            {
                m_RefreshInterval = value;
            }
        }

        internal MetricValueFormat.FormatType FormatType
        {
            get
            {
                return m_FormatType;
            }
        }

    }
    
    [Serializable()]
    public class ActiveContentSettings
    {
        ActiveContentBarSettings m_LhsBarSettings;
        ActiveContentBarSettings m_RhsBarSettings;
        /// <summary>
        /// Starts at 1, so a settings object built with only a left bar reports one bar.
        /// </summary>
        int m_NumberOfBars = 1;
        public ActiveContentSettings(ActiveContentBarSettings bar) : this(bar,null)
        {
        }


        public ActiveContentSettings(ActiveContentBarSettings lhsBar, ActiveContentBarSettings rhsBar)
        {	
            LhsBarSettings = lhsBar;

            // Bars becomes 2 only when a right bar is given; passing null keeps the default of 1
            // and leaves RhsBarSettings null.
            if (rhsBar != null)
            {
                Bars = 2;
                RhsBarSettings = rhsBar;
            }
        }
        public int Bars
        {
            get
            {
                return m_NumberOfBars;
            }
            set
            {
                // Only 1 or 2 are accepted; for example 0 or 3 throws ArgumentException and the
                // old count stays.
                if (value < 1 || value > 2)
                {
                    throw new ArgumentException();
                }
                m_NumberOfBars = value;
            }
        }
        public ActiveContentBarSettings LhsBarSettings
        {
            get
            {
                return m_LhsBarSettings;
            }
            set
            {
                m_LhsBarSettings = value;
            }

        }
        /// <summary>
        /// Setting this does not change Bars, so callers keep the two in step themselves.
        /// </summary>
        public ActiveContentBarSettings RhsBarSettings
        {
            get
            {
                return m_RhsBarSettings;
            }
            set
            {
                m_RhsBarSettings = value;
            }
        }


        internal static ActiveContentSettings Convert(object obj)
        {
            // Expects the byte array produced by the other Convert overload; any other object type
            // makes the cast throw InvalidCastException.
            byte[] serialized = (byte[])obj;
            System.IO.MemoryStream stream = new System.IO.MemoryStream(serialized);
            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            
            // The binder is given this type's assembly before use, so types named in the stream
            // are resolved against it.
            Ironring.Management.MMC.Serialisation.DeserialisationHelper deserializationBinder = new Ironring.Management.MMC.Serialisation.DeserialisationHelper();
            deserializationBinder.AddAssemblyMapping(typeof(ActiveContentSettings).Assembly);
            formatter.Binder = deserializationBinder;

            // The as cast yields null, rather than throwing, when the stream holds an object of
            // another type.
            return formatter.Deserialize(stream) as ActiveContentSettings;
        }

        internal static object Convert(ActiveContentSettings settings)
        {

            // Serialises the whole object graph, both bar settings included, into memory and
            // returns the bytes as an object, the form the reading overload takes.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();

            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize(stream, settings);

            return stream.ToArray();
        }
    }
}
