/*
 * Adapts a report type found by the librarian to the report generator interface, so the
 * framework's generator factory can create it by full type name, read and set its public
 * properties by name through reflection, and run it as a new job. Run hands the wrapped instance
 * itself to the job's specification, so argument values set through the indexer carry into the
 * report that is generated.
 */
using System;
using System.Collections;
using System.Reflection;
using Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType;

namespace Obrotro.CMI.ReportCentreExtension.ReportGenerator
{
    using Obrotro.CMI.ReportCentre.Interface;
    using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;

    using CmiInterface = Obrotro.CMI.CmiInterface;
    using ReportGeneratorFactory = Obrotro.CMI.ReportCentre.ReportGenerator.GeneratorFactory;

    internal class ReportProxy : IReportGenerator
    {
        private IReportType m_Report;
        /// <summary>
        /// Caches property lookups by argument name, including misses stored as null, so each name
        /// is reflected at most once per proxy.
        /// </summary>
        private Hashtable   m_PropertyInfo = new Hashtable();

        private ReportProxy(IReportType report)
        {
            m_Report = report;
        }

        /// <summary>
        /// Create an instance of a given report generator.
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public static IReportGenerator CreateInstance(string reportName)
        {
            // Matches the full type name exactly and case-sensitively; an unknown name, or a type
            // whose parameterless construction throws, yields null.
            foreach (Type typ in Librarian.Instance.Types)
            {
                if (typ.FullName.Equals(reportName))
                {
                    try
                    {
                        object reportType    = Activator.CreateInstance(typ);
                        IReportGenerator rpg = new ReportProxy(reportType as IReportType);
                        return rpg;
                    }
                    catch(Exception)
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Install the factory with the CMI framework.
        /// </summary>
        /// <param name="framework">CMI's framework</param>
        public static void Initialise(CmiInterface.ICmiFramework framework)
        {
            // Registers CreateInstance as the creation handler, so requests by name arrive there.
            ReportGeneratorFactory.Register(framework,
                new ReportGeneratorFactory.CreationHandler(ReportProxy.CreateInstance));
        }

        #region IReportGenerator Members

        /// <summary>
        /// Unknown names and any failure reading or writing the property become an
        /// ArgumentException without an inner exception.
        /// </summary>
        object IReportGenerator.this[string argName]
        {
            get 
            {
                PropertyInfo pi = this.GetPropertyInfo(argName);
                if (pi != null)
                {
                    try
                    {
                        return pi.GetValue(m_Report, null);
                    }
                    catch(Exception)
                    {
                        throw new ArgumentException();
                    }
                }

                throw new ArgumentException();
            }
            set 
            {
                PropertyInfo pi = this.GetPropertyInfo(argName);
                if (pi != null)
                {
                    try
                    {
                        pi.SetValue(m_Report, value, null);
                    }
                    catch (Exception)
                    {
                        throw new ArgumentException();
                    }
                }
                else
                    throw new ArgumentException();
            }
        }

        private PropertyInfo GetPropertyInfo(string argName)
        {
            PropertyInfo pi = null;
            if (m_PropertyInfo.ContainsKey(argName))
                pi = m_PropertyInfo[argName] as PropertyInfo;
            else
            {
                // GetProperty with no binding flags finds public properties only, by
                // case-sensitive name.
                pi = m_Report.GetType().GetProperty(argName);
                m_PropertyInfo[argName] = pi;                
            }
            return pi;
        }

        string IReportGenerator.Name
        {
            // Matches the key CreateInstance looks up, so a name obtained here can recreate the
            // generator.
            get { return m_Report.GetType().FullName; }
        }

        /// <summary>
        /// Create and run a job, performing a report identical to this generator.
        /// </summary>
        /// <returns>A newly instantiated job.</returns>
        IJob IReportGenerator.Run()
        {
            ReportSpecification spec = new ReportSpecification();
            spec.ReportType         = m_Report;
            // The displayed name comes from the report type's localised description, while the
            // description stays empty.
            spec.Name               = DescriptionAttribute.GetLocalisedName(m_Report.GetType());
			// RC-6200: 'code' description not suitable for consumption by customers.
			spec.Description        = "";

            return Job.Run(spec);
        }
        #endregion
    }
}
