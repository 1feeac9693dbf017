using System;
using System.Reflection;
using System.Resources;
using Obrotro.CMI.ReportCentre.Interface;
using Xunit;
using DescriptionAttribute = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute;

namespace ReportTypes2.Tests
{
	public class ReportTextTests
	{
		// What the report centre shows of a report type comes from the string ids of its description
		// attributes, read from the report's own strings: its description in the type list, each
		// parameter's name and description, each wizard step's title, description and step text,
		// and the values of its order choices. A missing id shows the member's name or nothing.
		[Fact]
		public void ReportTypesHaveTheStringsOfTheirParametersStepsAndChoices()
		{
			Type[] reportTypes = {
				typeof(ServerMemoryUtilisation.ServerMemoryUtilisation), typeof(ServerReboot.ServerReboot),
				typeof(ServerPerformance.ServerPerformance), typeof(ServerUtilisation.ServerUtilisation),
				typeof(UsageReport.UsageReport), typeof(PolicyReport.PolicyReport),
				typeof(ApplicationReport.ApplicationReport), typeof(ClientType.ClientType),
				typeof(DLLOptimization.DLLOptimization), typeof(ConfigurationLoggingReport.ConfigurationLogging) };
			foreach (Type reportType in reportTypes)
			{
				ResourceManager strings = new ResourceManager(reportType.Assembly.GetName().Name + ".Localisation.LocalisedStrings", reportType.Assembly);
				AssertStrings(strings, reportType);
				foreach (PropertyInfo property in reportType.GetProperties())
				{
					if (property.GetCustomAttributes(typeof(DescriptionAttribute), false).Length == 0)
						continue;
					AssertStrings(strings, property);
					Type category = ArgumentCategoryAttribute.GetCategoryType(property);
					if (category != null)
						AssertStrings(strings, category);
					if (property.PropertyType.IsEnum)
						foreach (FieldInfo value in property.PropertyType.GetFields(BindingFlags.Public | BindingFlags.Static))
							AssertStrings(strings, value);
				}
			}
		}

		static void AssertStrings(ResourceManager strings, MemberInfo member)
		{
			foreach (CustomAttributeData attribute in CustomAttributeData.GetCustomAttributes(member))
			{
				if (!typeof(DescriptionAttribute).IsAssignableFrom(attribute.Constructor.DeclaringType))
					continue;
				foreach (CustomAttributeTypedArgument id in attribute.ConstructorArguments)
					Assert.False(String.IsNullOrEmpty(strings.GetString((string)id.Value)), member.Name + ": " + id.Value);
				foreach (CustomAttributeNamedArgument id in attribute.NamedArguments)
					Assert.False(String.IsNullOrEmpty(strings.GetString((string)id.TypedValue.Value)), member.Name + ": " + id.TypedValue.Value);
			}
		}
	}
}
