/*
 * A user control that edits a length of time in seconds, as a whole number in an up-down box plus
 * a unit chosen from a drop-down. Reading Duration multiplies the number by the unit's length in
 * seconds. Setting Duration picks the largest allowed unit that divides the value exactly,
 * switches to that unit and clamps the number. SetUnit keeps the current unit, the drop-down
 * selection and the number's bounds in step. It derives those bounds from Minimum and Maximum,
 * which are in seconds. The Load handler fills the unit list, and DataChanged is raised only after
 * Load, when either the number or the unit changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
   public class DurationPicker : UserControl
   {
      public DurationPicker()
      {
         InitializeComponent();
         InitMappingTables();
      }

      #region Private members

      private ComboBox u_Units;
      private IntegerUpDown u_Duration;
      private Container components;

      #region Conversion tables

      /// <summary>
      /// SortedList orders its keys by their enum values, so Values returns the options from
      /// seconds up to years, and PopulateUnits adds them to the drop-down in that order.
      /// </summary>
      private SortedList m_UnitsList = new SortedList();

      private void InitMappingTables()
      {
         m_UnitsList.Add(Unit.Seconds, UnitOption.FromUnit(Unit.Seconds));
         m_UnitsList.Add(Unit.Minutes, UnitOption.FromUnit(Unit.Minutes));
         m_UnitsList.Add(Unit.Hours, UnitOption.FromUnit(Unit.Hours));
         m_UnitsList.Add(Unit.Days, UnitOption.FromUnit(Unit.Days));
         m_UnitsList.Add(Unit.Weeks, UnitOption.FromUnit(Unit.Weeks));
         m_UnitsList.Add(Unit.Years, UnitOption.FromUnit(Unit.Years));
      }

      /// <summary>
      /// Each unit has exactly one shared instance, used as a drop-down item. ToUnit compares by
      /// reference, so it works only with these instances. ToString supplies the localized text
      /// that the drop-down shows.
      /// </summary>
      internal class UnitOption
      {
         internal static UnitOption Seconds = new UnitOption("$Seconds");
         internal static UnitOption Minutes = new UnitOption("$Minutes");
         internal static UnitOption Hours = new UnitOption("$Hours");
         internal static UnitOption Days = new UnitOption("$Days");
         internal static UnitOption Weeks = new UnitOption("$Weeks");
         internal static UnitOption Years = new UnitOption("$Years");

         private string m_LocKey = "";

         UnitOption(string locKey)
         {
            m_LocKey = locKey;
         }

         internal static UnitOption FromUnit(Unit unit)
         {
            switch (unit)
            {
               case Unit.Seconds:
                  return Seconds;

               case Unit.Minutes:
                  return Minutes;

               case Unit.Hours:
                  return Hours;

               case Unit.Days:
                  return Days;

               case Unit.Weeks:
                  return Weeks;

               case Unit.Years:
                  return Years;

               default:
                  // A Unit value not listed above maps to Seconds.
                  return Seconds;
            }
         }

         /// <summary>
         /// Any option that is not one of the shared instances, including null, maps to Seconds.
         /// </summary>
         internal static Unit ToUnit(UnitOption option)
         {
            if (option == Minutes)
               return Unit.Minutes;
            if (option == Hours)
               return Unit.Hours;
            if (option == Days)
               return Unit.Days;
            if (option == Weeks)
               return Unit.Weeks;
            if (option == Years)
               return Unit.Years;
            else
               return Unit.Seconds;
         }

         public override string ToString()
         {
            return Localizer.Load("DurationPicker_", m_LocKey);
         }
      }

      /// <summary>
      /// Each value is the unit's length in seconds. Years is 364 days, which is 31,449,600
      /// seconds, exactly 52 weeks.
      /// </summary>
      public enum Unit
      {
         Seconds = 1,
         Minutes = Seconds * 60,
         Hours = Minutes * 60,
         Days = Hours * 24,
         Weeks = Days * 7,
         Years = Days * 364
      };

      #endregion
      #region State variables
      /// <summary>
      /// Both limits are in seconds. The lower one starts at 0 and m_Maximum starts at
      /// Int32.MaxValue.
      /// </summary>
      int m_Minimum;

      /// <summary>
      /// Stays false until Load has filled the unit list, so that PageDataChanged ignores the
      /// selection changes made during setup.
      /// </summary>
      bool m_isInitialized;
      Unit m_currentUnit = Unit.Seconds;
      Unit m_smallestUnit = Unit.Seconds;
      Unit m_greatestUnit = Unit.Years;
      #endregion
      private int m_Maximum = Int32.MaxValue;
      #endregion

      #region Public properties
      public int Duration
      {
         get
         {
            // For example, 3 with Hours selected reads as 10800.
            return (int)u_Duration.Value * (int)m_currentUnit;
         }
         set
         {
            Unit unitToUse = m_smallestUnit;
            int leftover = 0;

            // If the value is zero, just use the smallest unit. There's no need to determine
            // the appropriate unit. Zero seconds is the same as zero hours and all other integers.
            if (value != 0)
            {
               // starting at the greatest unit, find the unit that will give u_Duration a non-fractional value.
               for (int idx = m_UnitsInOrder.Length - 1; (int)m_UnitsInOrder[idx] >= (int)m_smallestUnit; idx--)
               {
                  // The loop goes down from Years and stops at the first unit that divides the
                  // value exactly and is not larger than GreatestUnit. For example, 7200 stops at
                  // Hours with 2. With GreatestUnit set to Weeks, 31449600 skips Years and stops
                  // at Weeks with 52. If no allowed unit divides the value, the loop ends on
                  // SmallestUnit, keeping its remainder. With SmallestUnit set to Minutes, 90 ends
                  // at Minutes with a remainder of 30, giving 1.
                  unitToUse = m_UnitsInOrder[idx];

                  leftover = value % (int)unitToUse;

                  // non-zero remainder means this unit won't work.
                  if (leftover == 0 && (int)unitToUse <= (int)m_greatestUnit)
                     break;
               }
            }

            // when we integer divide to get u_Duration, our result could be fractional again.
            // Truncate such irregularities so that our non-fractional attribute holds.
            int newDuration = (value - leftover) / (int)unitToUse;
            // The unit is switched before clamping, so the up-down bounds used on the next line
            // already belong to the new unit.
            this.SetUnit(unitToUse);

            // constrain and set value
            newDuration = Math.Min(Math.Max(newDuration, (Int32)u_Duration.Minimum), (Int32)u_Duration.Maximum);

            // Setting Value raises ValueChanged, which runs u_Units_SelectedValueChanged, and that
            // can raise DataChanged.
            u_Duration.Value = newDuration;
         }
      }

      public int Minimum
      {
         get
         {
            return m_Minimum;
         }

         set
         {
            m_Minimum = value;
            // Runs SetUnit again so the up-down bounds are recomputed for the unit in use.
            SetUnit(m_currentUnit);
         }
      }

      public int Maximum
      {
         get
         {
            return m_Maximum;
         }

         set
         {
            m_Maximum = value;
            // Same as Minimum: the bounds for the current unit are recomputed from the new limit.
            SetUnit(m_currentUnit);
         }
      }

      public string CtxAccessibilityName
      {
         get
         {
            return u_Duration.AccessibleName;
         }

         set
         {
            u_Duration.AccessibleName = value;
         }
      }

      private void SetUnit(Unit u)
      {
         m_currentUnit = u;
         u_Units.SelectedItem = m_UnitsList[u];
         // The minimum is rounded up and the maximum rounded down, so every number allowed stays
         // inside the limits in seconds. For example, limits of 90 and 150 seconds in Minutes give
         // a range of 2 to 2.
         u_Duration.Minimum = (m_Minimum + ((int)u - 1)) / (int)u;
         u_Duration.Maximum = m_Maximum / (int)u;
      }

      public Unit CurrentUnit
      {
         get
         {
            return m_currentUnit;
         }

         set
         {
            Unit unitToSet = value;

            // The unit is clamped between SmallestUnit and GreatestUnit before it is applied.
            if ((int)unitToSet < (int)m_smallestUnit)
               unitToSet = m_smallestUnit;

            if ((int)m_greatestUnit < (int)unitToSet)
               unitToSet = m_greatestUnit;

            SetUnit(unitToSet);
         }
      }

      private void PopulateUnits()
      {
         // In the designer the list is left alone, so the item text is not loaded there.
         if (!this.DesignMode)
         {
            u_Units.Items.Clear();

            foreach (UnitOption option in m_UnitsList.Values)
            {
               if ((int)(UnitOption.ToUnit(option)) >= (int)m_smallestUnit &&
                   (int)(UnitOption.ToUnit(option)) <= (int)m_greatestUnit)
                  u_Units.Items.Add(option);
            }

            // The current unit is selected again after the list is rebuilt. If the current unit is
            // outside the new range, the SmallestUnit and GreatestUnit setters then move it.
            u_Units.SelectedItem = m_UnitsList[m_currentUnit];
         }
      }

      public Unit SmallestUnit
      {
         get
         {
            return m_smallestUnit;
         }

         set
         {
            m_smallestUnit = value;
            // The list is rebuilt first. After that, a current unit that is now too small is
            // raised to the new smallest unit.
            PopulateUnits();

            // validate current unit against new smallest unit
            if ((int)CurrentUnit < (int)m_smallestUnit)
               CurrentUnit = m_smallestUnit;
         }
      }

      public Unit GreatestUnit
      {
         get
         {
            return m_greatestUnit;
         }

         set
         {
            m_greatestUnit = value;
            // The list is rebuilt first. After that, a current unit that is now too large is
            // lowered to the new greatest unit.
            PopulateUnits();

            // validate current unit against new greatest unit
            if ((int)m_greatestUnit < (int)CurrentUnit)
               CurrentUnit = m_greatestUnit;
         }
      }
      #endregion

      #region Component Designer generated code
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DurationPicker));
         this.u_Units = new System.Windows.Forms.ComboBox();
         this.u_Duration = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
         ((System.ComponentModel.ISupportInitialize)(this.u_Duration)).BeginInit();
         this.SuspendLayout();
         // 
         // u_Units
         // 
         resources.ApplyResources(this.u_Units, "u_Units");
         this.u_Units.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.u_Units.Name = "u_Units";
         this.u_Units.SelectedIndexChanged += new System.EventHandler(this.PageDataChanged);
         this.u_Units.SelectedValueChanged += new System.EventHandler(this.u_Units_SelectedValueChanged);
         // 
         // u_Duration
         // 
         resources.ApplyResources(this.u_Duration, "u_Duration");
         this.u_Duration.CtxAccessibilityName = "";
         this.u_Duration.Name = "u_Duration";
         this.u_Duration.ValueChanged += new System.EventHandler(this.u_Units_SelectedValueChanged);
         // 
         // DurationPicker
         // 
         this.Controls.Add(this.u_Duration);
         this.Controls.Add(this.u_Units);
         this.Name = "DurationPicker";
         resources.ApplyResources(this, "$this");
         this.Load += new System.EventHandler(this.DurationPicker_Load);
         ((System.ComponentModel.ISupportInitialize)(this.u_Duration)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion

      #region Our designer attributes.
      [Localizable(true)]
      [Category("Action")]
      [Description("Occurs when the UI control value is changed by the user")]
      public event System.EventHandler DataChanged;
      #endregion

      /// <summary>
      /// This one handler serves both the unit drop-down and the up-down's ValueChanged. Each call
      /// maps the selected option back to a unit and runs it through the CurrentUnit setter, so the
      /// up-down bounds are recomputed for that unit.
      /// </summary>
      private void u_Units_SelectedValueChanged(object sender, System.EventArgs e)
      {
         UnitOption selectedItem = (UnitOption)u_Units.SelectedItem;

         // Make the event look like it came from the duration control... the side 
         // effect is that the unit gets set. The user will expect the duration
         // to stay constant, and only the text units to change.
         this.CurrentUnit = UnitOption.ToUnit(selectedItem);
         // let people know we need attention.
         PageDataChanged(sender, e);
      }

      private void DurationPicker_Load(object sender, EventArgs e)
      {
         // Mark as not-initialized until the load is complete.
         m_isInitialized = false;
         // The list is filled while m_isInitialized is false, so selecting the current unit here
         // does not raise DataChanged.
         PopulateUnits();
         m_isInitialized = true;
      }

      private void PageDataChanged(object sender, System.EventArgs e)
      {
         // The sender passed on is the inner control that changed, not this picker.
         if (m_isInitialized && DataChanged != null)
            DataChanged(sender, e);
      }

      /// <summary>
      /// Kept in ascending order. The Duration setter walks it from the last index down.
      /// </summary>
      private static Unit[] m_UnitsInOrder = new Unit[]{
                                         Unit.Seconds,
                                         Unit.Minutes,
                                         Unit.Hours,
                                         Unit.Days,
                                         Unit.Weeks,
                                         Unit.Years
                                      };
   }
}
