/*
 * A plain data holder for one device feature: its display description, short acronym and on/off
 * value, filled in by CustomNSFeatureBuilder. The Description attributes attach property text for
 * tools that read component metadata.
 */
using System.ComponentModel;


namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities
{
    public class CustomNSFeature
    {
        /// <summary>
        /// Gets and sets the description of Lorsalin Feature.
        /// </summary>
        [Description("Gets the description for the LorsaLin feature.")]
        public string description {get; set; }
        /// <summary>
        /// Gets and sets the acronym of Lorsalin Feature.
        /// </summary>
        [Description("Gets the acronym for the LorsaLin feature.")]
        public string acronym { get; set; }
        /// <summary>
        /// Gets and sets the value of Lorsalin Feature.
        /// </summary>
        [Description("Gets the value for the LorsaLin feature.")]
        public bool value { get; set; }
        
        public CustomNSFeature()
        {

        }
        /// <summary>
        /// Sets all three properties at once; value carries the feature flag read from the source
        /// object.
        /// </summary>
        public CustomNSFeature(string desc,string ac,bool value)
        {
            this.description = desc;
            this.acronym = ac;
            this.value = value;
        }
    }
}
