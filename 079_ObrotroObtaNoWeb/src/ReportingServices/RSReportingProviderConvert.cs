/*
 * Translates report-scheduling data between the RP types of this namespace and the ReportService
 * types. Each To... method goes toward ReportService, and each ToRP... method goes back. Every
 * result is a new instance whose fields are copied one by one, and nested parts are handed to the
 * matching helper. A schedule therefore passes through the definition, recurrence pattern, day and
 * month selector and week number converters in turn. Enumerations are cast by numeric value rather
 * than matched by member name. The class holds no fields, so no state is shared between calls and
 * the methods may be called in any order.
 */
using System;
namespace Obrotro.ObtaNo.Web.ReportingServices
{

    /// <summary>
    /// Holds only static methods, so each conversion depends on nothing but its argument; a result
    /// object is always newly created and filled by plain field assignment.
    /// </summary>
    internal static class RSReportingProviderConvert
    {
        /// <summary>
        /// Copies the seven day flags one at a time, so a flag added to either selector type is not
        /// carried over until it gets its own line here and in ToRPDaysOfWeekSelector.
        /// </summary>
        internal static Obrotro.ObtaNo.Web.ReportService.DaysOfWeekSelector ToDaysOfWeekSelector(RPDaysOfWeekSelector daysOfWeek)
        {
            Obrotro.ObtaNo.Web.ReportService.DaysOfWeekSelector convertedObj = new Obrotro.ObtaNo.Web.ReportService.DaysOfWeekSelector();
            convertedObj.Friday = daysOfWeek.Friday;
            convertedObj.Monday = daysOfWeek.Monday;
            convertedObj.Saturday = daysOfWeek.Saturday;
            convertedObj.Sunday = daysOfWeek.Sunday;
            convertedObj.Thursday = daysOfWeek.Thursday;
            convertedObj.Tuesday = daysOfWeek.Tuesday;
            convertedObj.Wednesday = daysOfWeek.Wednesday;
            return convertedObj;
        }

        /// <summary>
        /// Copies the extension name as is and converts the parameter array through
        /// ToParameterValues, so each parameter's AlternateValue, when non-empty, replaces its
        /// Value in the result.
        /// </summary>
        internal static Obrotro.ObtaNo.Web.ReportService.ExtensionSettings ToExtensionSettings(RPExtensionSettings settings)
        {
            Obrotro.ObtaNo.Web.ReportService.ExtensionSettings convertedObj = new Obrotro.ObtaNo.Web.ReportService.ExtensionSettings();
            convertedObj.Extension = settings.Extension;
            convertedObj.ParameterValues = ToParameterValues(settings.ParameterValues);
            return convertedObj;
        }

        /// <summary>
        /// Copies all twelve month flags individually; as with the day selector, a month flag is
        /// carried only if it has an assignment here and in ToRPMonthsOfYearSelector.
        /// </summary>
        internal static Obrotro.ObtaNo.Web.ReportService.MonthsOfYearSelector ToMonthsOfYearSelector(RPMonthsOfYearSelector monthsOfYear)
        {
            Obrotro.ObtaNo.Web.ReportService.MonthsOfYearSelector convertedObj = new Obrotro.ObtaNo.Web.ReportService.MonthsOfYearSelector();
            convertedObj.April = monthsOfYear.April;
            convertedObj.August = monthsOfYear.August;
            convertedObj.December = monthsOfYear.December;
            convertedObj.February = monthsOfYear.February;
            convertedObj.January = monthsOfYear.January;
            convertedObj.July = monthsOfYear.July;
            convertedObj.June = monthsOfYear.June;
            convertedObj.March = monthsOfYear.March;
            convertedObj.May = monthsOfYear.May;
            convertedObj.November = monthsOfYear.November;
            convertedObj.October = monthsOfYear.October;
            convertedObj.September = monthsOfYear.September;
            return convertedObj;
        }

        /// <summary>
        /// Returns an array of the same length and order as the input, one new ParameterValue per
        /// element; a null array throws NullReferenceException at parameters.Length, and an empty
        /// array gives an empty result.
        /// </summary>
        internal static Obrotro.ObtaNo.Web.ReportService.ParameterValue[] ToParameterValues(RPParameterValue[] parameters)
        {
            Obrotro.ObtaNo.Web.ReportService.ParameterValue[] aryParam = new Obrotro.ObtaNo.Web.ReportService.ParameterValue[parameters.Length];
            for (int i = 0; i < parameters.Length; i++) {
                RPParameterValue p = parameters[i];

                Obrotro.ObtaNo.Web.ReportService.ParameterValue prm = new Obrotro.ObtaNo.Web.ReportService.ParameterValue();
                prm.Label = p.Label;
                prm.Name = p.Name;
                // AlternateValue wins whenever it has text: with Value "10" and AlternateValue ""
                // or null the result is "10", with AlternateValue "20" it is "20".
                // ToRPParameterValueArray copies only Value back, so after a round trip Value
                // holds what was the alternate value and AlternateValue is not assigned.
                prm.Value = System.String.IsNullOrEmpty(p.AlternateValue) ? p.Value : p.AlternateValue;
                aryParam[i] = prm;
            }
            return aryParam;
        }

        /// <summary>
        /// Picks the concrete ReportService recurrence by testing the runtime type of the RP
        /// pattern in a fixed order (minute, daily, weekly, monthly by day, monthly by day of week)
        /// and returns at the first match; each cast that follows a test repeats the test just
        /// passed, so it cannot fail.
        /// </summary>
        internal static Obrotro.ObtaNo.Web.ReportService.RecurrencePattern ToRecurrencePattern(RPRecurrencePattern pattern)
        {
            if ((pattern is RPMinuteRecurrence)) {
                Obrotro.ObtaNo.Web.ReportService.MinuteRecurrence convertedObj = new Obrotro.ObtaNo.Web.ReportService.MinuteRecurrence();
                convertedObj.MinutesInterval = ((RPMinuteRecurrence)pattern).MinutesInterval;
                return convertedObj;
            }

            if ((pattern is RPDailyRecurrence)) {
                Obrotro.ObtaNo.Web.ReportService.DailyRecurrence convertedObj = new Obrotro.ObtaNo.Web.ReportService.DailyRecurrence();
                convertedObj.DaysInterval = ((RPDailyRecurrence)pattern).DaysInterval;
                return convertedObj;
            }

            if ((pattern is RPWeeklyRecurrence)) {
                RPWeeklyRecurrence rpw = (RPWeeklyRecurrence)pattern;
                Obrotro.ObtaNo.Web.ReportService.WeeklyRecurrence convertedObj = new Obrotro.ObtaNo.Web.ReportService.WeeklyRecurrence();
                convertedObj.WeeksInterval = rpw.WeeksInterval;
                // WeeksIntervalSpecified is copied right beside WeeksInterval so the value and its
                // flag stay paired in the result.
                convertedObj.WeeksIntervalSpecified = rpw.WeeksIntervalSpecified;
                convertedObj.DaysOfWeek = ToDaysOfWeekSelector(rpw.DaysOfWeek);
                return convertedObj;
            }

            if ((pattern is RPMonthlyRecurrence)) {
                RPMonthlyRecurrence rpmod = (RPMonthlyRecurrence)pattern;
                Obrotro.ObtaNo.Web.ReportService.MonthlyRecurrence convertedObj = new Obrotro.ObtaNo.Web.ReportService.MonthlyRecurrence();
                convertedObj.Days = rpmod.Days;
                convertedObj.MonthsOfYear = ToMonthsOfYearSelector(rpmod.MonthsOfYear);
                return convertedObj;
            }

            if ((pattern is RPMonthlyDOWRecurrence)) {
                RPMonthlyDOWRecurrence rpmdow = (RPMonthlyDOWRecurrence)pattern;
                Obrotro.ObtaNo.Web.ReportService.MonthlyDOWRecurrence convertedObj = new Obrotro.ObtaNo.Web.ReportService.MonthlyDOWRecurrence();
                convertedObj.DaysOfWeek = ToDaysOfWeekSelector(rpmdow.DaysOfWeek);
                convertedObj.MonthsOfYear = ToMonthsOfYearSelector(rpmdow.MonthsOfYear);
                convertedObj.WhichWeek = ToWeekNumberEnum(rpmdow.WhichWeek);
                convertedObj.WhichWeekSpecified = rpmdow.WhichWeekSpecified;
                return convertedObj;
            }

            // Any other pattern type, and a null pattern because is yields false for null, falls
            // through to null, which ToScheduleDefintion stores as the definition's Item without
            // raising an error.
            return null;
        }

        /// <summary>
        /// Only ID, ModifiedDate and Path are carried over; every other field of the result keeps
        /// whatever a new RPCatalogItem starts with.
        /// </summary>
        internal static RPCatalogItem ToRPCatalogItem(Obrotro.ObtaNo.Web.ReportService.CatalogItem item)
        {
            RPCatalogItem catItem = new RPCatalogItem();
            catItem.ID = item.ID;
            catItem.ModifiedDate = item.ModifiedDate;
            catItem.Path = item.Path;
            return catItem;
        }

        /// <summary>
        /// Mirror of ToDaysOfWeekSelector, copying the same seven flags in the opposite direction.
        /// </summary>
        internal static RPDaysOfWeekSelector ToRPDaysOfWeekSelector(Obrotro.ObtaNo.Web.ReportService.DaysOfWeekSelector daysOfWeek)
        {
            RPDaysOfWeekSelector convertedObj = new RPDaysOfWeekSelector();
            convertedObj.Friday = daysOfWeek.Friday;
            convertedObj.Monday = daysOfWeek.Monday;
            convertedObj.Saturday = daysOfWeek.Saturday;
            convertedObj.Sunday = daysOfWeek.Sunday;
            convertedObj.Thursday = daysOfWeek.Thursday;
            convertedObj.Tuesday = daysOfWeek.Tuesday;
            convertedObj.Wednesday = daysOfWeek.Wednesday;
            return convertedObj;
        }

        /// <summary>
        /// Reverse of ToExtensionSettings; parameters go through ToRPParameterValueArray, which
        /// requires every element to be a ParameterValue.
        /// </summary>
        internal static RPExtensionSettings ToRPExtensionSettings(Obrotro.ObtaNo.Web.ReportService.ExtensionSettings settings)
        {
            RPExtensionSettings convertedObj = new RPExtensionSettings();
            convertedObj.Extension = settings.Extension;
            convertedObj.ParameterValues = ToRPParameterValueArray(settings.ParameterValues);
            return convertedObj;
        }

        /// <summary>
        /// Casts by underlying number, not by member name, so RPItemType must number its members as
        /// ItemTypeEnum does; the member numbered 3 in ItemTypeEnum becomes whatever RPItemType
        /// member is numbered 3, and a number with no matching member is still returned without
        /// error.
        /// </summary>
        internal static RPItemType ToRPItemType(Obrotro.ObtaNo.Web.ReportService.ItemTypeEnum itemType)
        {
            return (RPItemType)itemType;
        }

        internal static RPMonthsOfYearSelector ToRPMonthsOfYearSelector(Obrotro.ObtaNo.Web.ReportService.MonthsOfYearSelector monthsOfYear)
        {
            RPMonthsOfYearSelector convertedObj = new RPMonthsOfYearSelector();
            convertedObj.April = monthsOfYear.April;
            convertedObj.August = monthsOfYear.August;
            convertedObj.December = monthsOfYear.December;
            convertedObj.February = monthsOfYear.February;
            convertedObj.January = monthsOfYear.January;
            convertedObj.July = monthsOfYear.July;
            convertedObj.June = monthsOfYear.June;
            convertedObj.March = monthsOfYear.March;
            convertedObj.May = monthsOfYear.May;
            convertedObj.November = monthsOfYear.November;
            convertedObj.October = monthsOfYear.October;
            convertedObj.September = monthsOfYear.September;
            return convertedObj;
        }

        /// <summary>
        /// Produces one RPParameterValue per element, keeping order and length; a null array throws
        /// NullReferenceException at parameters.Length, and an empty one yields an empty array.
        /// </summary>
        internal static RPParameterValue[] ToRPParameterValueArray(Obrotro.ObtaNo.Web.ReportService.ParameterValueOrFieldReference[] parameters)
        {
            RPParameterValue[] aryParam = new RPParameterValue[parameters.Length];
            for (int i = 0; i < parameters.Length; i++) {
                // Each element is cast to ParameterValue, so an element of any other
                // ParameterValueOrFieldReference subtype throws InvalidCastException; a null
                // element passes the cast and then throws NullReferenceException when Label is
                // read.
                Obrotro.ObtaNo.Web.ReportService.ParameterValue p = (Obrotro.ObtaNo.Web.ReportService.ParameterValue)parameters[i];

                RPParameterValue prm = new RPParameterValue();
                prm.Label = p.Label;
                prm.Name = p.Name;
                prm.Value = p.Value;
                aryParam[i] = prm;
            }
            return aryParam;
        }

        /// <summary>
        /// Inverse of ToRecurrencePattern, with the same test order and the same null result when
        /// nothing matches.
        /// </summary>
        internal static RPRecurrencePattern ToRPRecurrencePattern(Obrotro.ObtaNo.Web.ReportService.RecurrencePattern pattern)
        {
            if ((pattern is Obrotro.ObtaNo.Web.ReportService.MinuteRecurrence)) {
                RPMinuteRecurrence convertedObj = new RPMinuteRecurrence();
                convertedObj.MinutesInterval = ((Obrotro.ObtaNo.Web.ReportService.MinuteRecurrence)pattern).MinutesInterval;
                return convertedObj;
            }

            if ((pattern is Obrotro.ObtaNo.Web.ReportService.DailyRecurrence)) {
                RPDailyRecurrence convertedObj = new RPDailyRecurrence();
                convertedObj.DaysInterval = ((Obrotro.ObtaNo.Web.ReportService.DailyRecurrence)pattern).DaysInterval;
                return convertedObj;
            }

            if ((pattern is Obrotro.ObtaNo.Web.ReportService.WeeklyRecurrence)) {
                Obrotro.ObtaNo.Web.ReportService.WeeklyRecurrence rsw = (Obrotro.ObtaNo.Web.ReportService.WeeklyRecurrence)pattern;
                RPWeeklyRecurrence convertedObj = new RPWeeklyRecurrence();
                convertedObj.WeeksInterval = rsw.WeeksInterval;
                convertedObj.WeeksIntervalSpecified = rsw.WeeksIntervalSpecified;
                convertedObj.DaysOfWeek = ToRPDaysOfWeekSelector(rsw.DaysOfWeek);
                return convertedObj;
            }

            if ((pattern is Obrotro.ObtaNo.Web.ReportService.MonthlyRecurrence)) {
                Obrotro.ObtaNo.Web.ReportService.MonthlyRecurrence rsmod = (Obrotro.ObtaNo.Web.ReportService.MonthlyRecurrence)pattern;
                RPMonthlyRecurrence convertedObj = new RPMonthlyRecurrence();
                convertedObj.Days = rsmod.Days;
                convertedObj.MonthsOfYear = ToRPMonthsOfYearSelector(rsmod.MonthsOfYear);
                return convertedObj;
            }

            if ((pattern is Obrotro.ObtaNo.Web.ReportService.MonthlyDOWRecurrence)) {
                Obrotro.ObtaNo.Web.ReportService.MonthlyDOWRecurrence rsmdow = (Obrotro.ObtaNo.Web.ReportService.MonthlyDOWRecurrence)pattern;
                RPMonthlyDOWRecurrence convertedObj = new RPMonthlyDOWRecurrence();
                convertedObj.DaysOfWeek = ToRPDaysOfWeekSelector(rsmdow.DaysOfWeek);
                convertedObj.MonthsOfYear = ToRPMonthsOfYearSelector(rsmdow.MonthsOfYear);
                convertedObj.WhichWeek = ToRPWeekNumber(rsmdow.WhichWeek);
                convertedObj.WhichWeekSpecified = rsmdow.WhichWeekSpecified;
                return convertedObj;
            }

            // Unrecognised or null patterns yield null, which ToRPScheduleDefinition stores as the
            // definition's Item.
            return null;
        }

        /// <summary>
        /// ValidValues may come back null, because ToRPValidValueArray passes a null list through
        /// instead of creating an empty array.
        /// </summary>
        internal static RPReportParameter ToRPReportParameter(Obrotro.ObtaNo.Web.ReportService.ReportParameter parameter)
        {
            RPReportParameter convertedObj = new RPReportParameter();
            convertedObj.AllowBlank = parameter.AllowBlank;
            convertedObj.Name = parameter.Name;
            convertedObj.Nullable = parameter.Nullable;
            convertedObj.QueryParameter = parameter.QueryParameter;
            convertedObj.ValidValues = ToRPValidValueArray(parameter.ValidValues);
            return convertedObj;
        }

        /// <summary>
        /// Assembles the schedule from scalar fields copied as they are, plus two conversions: the
        /// definition and its recurrence through ToRPScheduleDefinition, and the state through a
        /// numeric enum cast.
        /// </summary>
        internal static RPSchedule ToRPSchedule(Obrotro.ObtaNo.Web.ReportService.Schedule schedule)
        {
            RPSchedule convertedObj = new RPSchedule();
            convertedObj.Definition = ToRPScheduleDefinition(schedule.Definition);
            convertedObj.Description = schedule.Description;
            convertedObj.LastRunTime = schedule.LastRunTime;
            convertedObj.Name = schedule.Name;
            convertedObj.NextRunTime = schedule.NextRunTime;
            convertedObj.ScheduleID = schedule.ScheduleID;
            convertedObj.State = ToRPScheduleState(schedule.State);
            return convertedObj;
        }

        /// <summary>
        /// EndDateSpecified is copied beside EndDate so the pair stays consistent; Item ends up
        /// null when ToRPRecurrencePattern does not recognise the pattern's type.
        /// </summary>
        internal static RPScheduleDefinition ToRPScheduleDefinition(Obrotro.ObtaNo.Web.ReportService.ScheduleDefinition definition)
        {
            RPScheduleDefinition convertedObj = new RPScheduleDefinition();
            convertedObj.EndDate = definition.EndDate;
            convertedObj.EndDateSpecified = definition.EndDateSpecified;
            convertedObj.Item = ToRPRecurrencePattern(definition.Item);
            convertedObj.StartDateTime = definition.StartDateTime;
            return convertedObj;
        }

        /// <summary>
        /// Numeric cast like ToRPItemType, so both state enums must give each member the same
        /// number.
        /// </summary>
        internal static RPScheduleState ToRPScheduleState(Obrotro.ObtaNo.Web.ReportService.ScheduleStateEnum state)
        {
            return (RPScheduleState)state;
        }

        /// <summary>
        /// DeliverySettings become the RP ExtensionSettings, so every delivery parameter must be a
        /// ParameterValue or the conversion throws InvalidCastException.
        /// </summary>
        internal static RPSubscription ToRPSubscription(Obrotro.ObtaNo.Web.ReportService.Subscription subscription)
        {
            RPSubscription convertedObj = new RPSubscription();
            convertedObj.Description = subscription.Description;
            convertedObj.ExtensionSettings = ToRPExtensionSettings(subscription.DeliverySettings);
            convertedObj.LastExecuted = subscription.LastExecuted;
            convertedObj.Report = subscription.Report;
            convertedObj.Status = subscription.Status;
            convertedObj.SubscriptionID = subscription.SubscriptionID;
            return convertedObj;
        }

        internal static RPValidValue ToRPValidValue(Obrotro.ObtaNo.Web.ReportService.ValidValue validValue)
        {
            RPValidValue convertedObj = new RPValidValue();
            convertedObj.Label = validValue.Label;
            convertedObj.Value = validValue.Value;
            return convertedObj;
        }

        /// <summary>
        /// Converts element by element through ToRPValidValue, keeping length and order.
        /// </summary>
        internal static RPValidValue[] ToRPValidValueArray(Obrotro.ObtaNo.Web.ReportService.ValidValue[] validValues)
        {
            // Unlike the parameter array converters, a null list is accepted and returns null
            // rather than an empty array, so callers such as ToRPReportParameter must be ready for
            // null.
            if ((validValues == null)) {
                return null;
            }
            RPValidValue[] aryValidValues = new RPValidValue[validValues.Length];
            for (int i = 0; i < validValues.Length; i++) {
                aryValidValues[i] = ToRPValidValue(validValues[i]);
            }
            return aryValidValues;
        }

        /// <summary>
        /// Keeps the number and not the name, so week members must be numbered alike in both enums;
        /// ToWeekNumberEnum performs the opposite cast.
        /// </summary>
        internal static RPWeekNumber ToRPWeekNumber(Obrotro.ObtaNo.Web.ReportService.WeekNumberEnum weekNumber)
        {
            return (RPWeekNumber)weekNumber;
        }

        /// <summary>
        /// Builds the ReportService definition from the RP one, copying the dates and
        /// EndDateSpecified as they are and converting Item through ToRecurrencePattern; an
        /// unrecognised pattern leaves Item null rather than raising an error.
        /// </summary>
        internal static Obrotro.ObtaNo.Web.ReportService.ScheduleDefinition ToScheduleDefintion(RPScheduleDefinition definition)
        {
            Obrotro.ObtaNo.Web.ReportService.ScheduleDefinition definitionScheduleDefinition = new Obrotro.ObtaNo.Web.ReportService.ScheduleDefinition();
            definitionScheduleDefinition.EndDate = definition.EndDate;
            definitionScheduleDefinition.EndDateSpecified = definition.EndDateSpecified;
            definitionScheduleDefinition.StartDateTime = definition.StartDateTime;
            definitionScheduleDefinition.Item = ToRecurrencePattern(definition.Item);
            return definitionScheduleDefinition;
        }

        /// <summary>
        /// Reverse of ToRPWeekNumber, again a cast by number rather than by member name.
        /// </summary>
        internal static Obrotro.ObtaNo.Web.ReportService.WeekNumberEnum ToWeekNumberEnum(RPWeekNumber weekNumber)
        {
            return (Obrotro.ObtaNo.Web.ReportService.WeekNumberEnum)weekNumber;
        }
    }
}
