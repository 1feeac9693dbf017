using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.PSE.BaseClasses
{
    /// <summary>
    /// provides contextual information to a CustomControlPanelBase at the time
    /// that the CustomControlPanelBase.InitializeContent is called.
    /// </summary>
    public class CustomControlContext
    {
        Extension m_extension;
        CollectionOfICmo m_cmos;

        public CustomControlContext(ICmiExtension extension, CollectionOfICmo cmos)
        {
            // Direct cast: an ICmiExtension that is not this assembly's Extension throws
            // InvalidCastException. The cmos collection is kept as given.
            m_extension = (Extension)extension;
            m_cmos = cmos;
        }

        public Extension Extension { get { return m_extension; } }
        public CollectionOfICmo Cmos { get { return m_cmos; } }
    }
}
