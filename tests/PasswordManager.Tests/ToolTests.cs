/*
 * Checks pieces of the password manager admin tool. A DataContainer written by BinaryFormatter
 * must be restored through the flexible binder. A task's caption and description must match their
 * texts. The host options must commit trimmed values only on Ok. A form type must map to its
 * description. The replace confirmation must answer Cancel when closed. The globalized property
 * grid must show resource texts for a localizable value.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.PasswordManager.Admin.ADTool.Tasks;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonControls;
using Obrotro.PasswordManager.Admin.CommonControls.PropertyGrid;
using Obrotro.PasswordManager.Admin.CommonUI;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Serialization;
using Obrotro.PasswordManager.Admin.CommonUI.Wizard;
using Obrotro.PasswordManager.Admin.Entities;
using Xunit;

namespace PasswordManager.Tests
{
    public class ToolTests
    {
        [Fact]
        public void PersistedEnvironment_IsRestoredThroughTheBinder()
        {
            // Written by a plain BinaryFormatter, then read by one whose Binder is built on the
            // assembly's full name. Load copies the restored values into a fresh container.
            DataContainer saved = new DataContainer();
            saved.FullyConfigured = true;
            saved.StorageReference = new StorageReference(Path.GetTempPath());
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, saved);

            BinaryFormatter reader = new BinaryFormatter();
            DataContainer restored = new DataContainer();
            reader.Binder = new CommonUIFlexibleSerializationBinder(typeof(DataContainer).Assembly.FullName);
            stream.Position = 0;
            restored.Load((DataContainer)reader.Deserialize(stream));
            Assert.True(restored.FullyConfigured);
            Assert.Equal(saved.StorageReference.Location, restored.StorageReference.Location);
        }

        [Fact]
        public void TaskCaption_ComesFromItsClassName()
        {
            // The class RefreshDataTask yields the caption "Refresh data".
            Assert.Equal("Refresh data", new RefreshDataTask().DisplayName);
            Assert.Equal("Read the application definitions again from the data store.", new RefreshDataTask().Description);
        }

        [Fact]
        public void HostOptionsPage_StoresTrimmedValuesOnOkOnly()
        {
            HostPage page = new HostPage();
            page.DelayField = 50;
            page.PreKey = "  {TAB}  ";
            // The options are built while PreKey still holds the untrimmed "  {TAB}  ".
            HostAdvancedOptions options = new HostAdvancedOptions(page);

            // Back validates and writes nothing, so the later "changed" stays. Ok writes back the
            // value held at construction, trimmed: "  {TAB}  " becomes "{TAB}", DelayField stays
            // 50 and UseAltTab false.
            page.PreKey = "changed";
            Assert.True(options.PageValidate(EditorNavigation.Back));
            Assert.Equal("changed", page.PreKey);

            Assert.True(options.PageValidate(EditorNavigation.Ok));
            Assert.Equal("{TAB}", page.PreKey);
            Assert.Equal(50, page.DelayField);
            Assert.False(page.UseAltTab);
        }

        [Fact]
        public void FormsAreShownWithTheirPurpose()
        {
            Page page = new Page();
            page.FormType = FormType.PasswordChangeConfirmation;
            Utilities helper = new Utilities();
            // PasswordChangeConfirmation maps to a window action whose description reads "Password
            // change confirmation".
            Assert.Equal("Password change confirmation", helper.GetEnumDescription(helper.ConvertFormTypeIntoWindowAction(page)));
        }

        [Fact]
        public void ReplaceConfirmation_ClosedFromItsTitleBar_AnswersCancel()
        {
            using (ConfirmReplaceMessageBox confirm = new ConfirmReplaceMessageBox())
            {
                // Closed as soon as it is shown, with no button pressed, so Show must answer
                // Cancel.
                confirm.Shown += delegate { confirm.Close(); };
                Assert.Equal(DialogAction.Cancel, confirm.Show("Save as template", "The template exists."));
            }
        }

        /// <summary>
        /// Mode is marked Localizable, so the globalized grid shows its value through the
        /// registered texts.
        /// </summary>
        public class Schedule
        {
            [System.ComponentModel.Localizable(true)]
            public string Mode { get; set; }
        }

        /// <summary>
        /// Answers "text of " plus any key it is asked for, so the key the grid builds shows in the
        /// result.
        /// </summary>
        private class ValueTexts : System.Resources.ResourceManager
        {
            public override string GetString(string name) { return "text of " + name; }
        }

        [Fact]
        public void GlobalizedGrid_ShowsTheTextOfAnEditedLocalizableValue()
        {
            // Keys are the prefix PM_, then Global_, then the value: Daily gives PM_Global_Daily.
            PropertyGridResManager.Register(new ValueTexts(), "PM_");
            Schedule schedule = new Schedule { Mode = "Daily" };
            using (GlobalizedPropertyGrid grid = new GlobalizedPropertyGrid())
            {
                grid.SelectedObject = schedule;
                System.Windows.Forms.GridItem mode = grid.SelectedGridItem;
                Assert.Equal("text of PM_Global_Daily", mode.Value);
                // What the grid does with an edited value.
                mode.PropertyDescriptor.SetValue(schedule, "Weekly");
                // After setting Weekly, the descriptor reads back the text for PM_Global_Weekly,
                // not the raw value.
                Assert.Equal("text of PM_Global_Weekly", mode.PropertyDescriptor.GetValue(schedule));
            }
        }
    }
}
