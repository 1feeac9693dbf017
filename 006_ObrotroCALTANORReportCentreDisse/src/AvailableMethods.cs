using System.Collections;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
	/// <summary>
	/// Encapsulates all the available methods.
	/// </summary>
    public class AvailableMethods 
    {
        private static Method[] c_methods;
		
		/// <summary>
		/// List of methods currently available for report dissemination
        /// </summary>
        public static Method[] List 
        {
            get { return c_methods; }
        }
		
		/// <summary>
		/// Runs once, on first use of the type, so each method's Available is read only then;
		/// copying to a directory is always listed first.
		/// </summary>
		static AvailableMethods()
		{
			ArrayList methodList = new ArrayList();
			methodList.Add(Dissemination.CopyingToDirectory.CopyToDirectory.Instance);
			if (Dissemination.MailingTo.MailTo.Instance.Available)
			{
                methodList.Add(Dissemination.MailingTo.MailTo.Instance);
            }
			c_methods = (Method[])methodList.ToArray(typeof(Method));
		}
	}
}
