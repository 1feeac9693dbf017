/*
 * Generates a random password as a workflow activity and stores it in the Password output
 * property. Execute reads MinLength and uses a floor of ten characters. It draws the first
 * character from the class chosen by StartCharType, fills up to the target length from random
 * classes, then keeps appending until each of the four classes appears at least twice. All random
 * choices go through NextRandom, which wraps a cryptographic RandomNumberGenerator.
 * CreateRandomPasswordValidator checks MinLength at design time, but only for activities that have
 * a parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Diagnostics;
using System.DirectoryServices;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    [ActivityValidator(typeof(CreateRandomPasswordValidator))]
    // Allow the assemblies that we need to compile (for new compilations)
    [ActivityReferenceAssemblies("System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.CreateRandomPassword32.png", AssemblyType = typeof(CreateRandomPassword))]
    [ToolboxBitmap(typeof(CreateRandomPassword), "Resources.CreateRandomPassword16.png")]
    [LocDisplayName("ActivityName_CreateRandomPassword", typeof(CreateRandomPassword))]
    [LocDescription("ActivityDesc_CreateRandomPassword", typeof(CreateRandomPassword))]
    [ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(CreateRandomPassword))]
    public class CreateRandomPassword : ActivityBase
    {
        /// <summary>
        /// Backing store for StartCharType; it is a plain field rather than a registered
        /// DependencyProperty like MinLength and Password.
        /// </summary>
        PswdMustStartType _PswdType;
        /// <summary>
        /// Registered as object so MinLength can hold a literal string or a value of any type
        /// listed in BindTypes; Execute converts it to Int32.
        /// </summary>
        public static DependencyProperty MinLengthProperty = DependencyProperty.Register("MinLength", typeof(object), typeof(CreateRandomPassword));

        public CreateRandomPassword()
        {
            InitializeComponent();
            // The starting value is the string "10", matching the design-time default, not the
            // integer 10.
            MinLength = "10";
        }

        /// <summary>
        /// Output-only property that Execute fills on success; it is marked read-only for the
        /// property grid.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(CreateRandomPassword));
        [LocCategory("Parameters", typeof(CreateRandomPassword))]
        [DefaultValue(PswdMustStartType.Anything)]
        [LocDisplayName("PropName_MustStartWith", typeof(CreateRandomPassword))]
        [LocDescription("PropDesc_MustStartWith", typeof(CreateRandomPassword))]
        [Browsable(true)]
        public PswdMustStartType StartCharType
        {
            get { return this._PswdType; }
            set { this._PswdType = value; }
        }

        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_MinimumPasswordLength", typeof(CreateRandomPassword))]
        [LocDescription("PropDesc_MinimumPasswordLength", typeof(CreateRandomPassword))]
        [Browsable(true)]
        [LocDefaultValue(typeof(string), "Ten", typeof(CreateRandomPassword), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.EnglishOnly")]
        [LocCategory("Parameters", typeof(CreateRandomPassword))]
        [TextEditorOptions(SingleLineMode = true)]
        [BindTypes(new Type[] { typeof(System.Int32), typeof(string), typeof(System.Int16), typeof(System.Int64), typeof(System.UInt16), typeof(System.UInt32), typeof(System.UInt64), typeof(System.Single), typeof(System.Double), typeof(System.Decimal), typeof(System.Byte), typeof(System.Boolean), typeof(System.SByte) })]
        public object MinLength
        {
            get
            {
                return GetValue(MinLengthProperty);
            }
            set
            {
                // A null assignment is stored as "10", so the validator's MinLength.ToString()
                // call never sees null from this setter.
                SetValue(MinLengthProperty, value == null ? "10" : value); 
            }
        }

        [LocCategory("Category_ReadOnlyOutput", typeof(CreateRandomPassword))]
        [LocDisplayName("PropName_RandomPassword", typeof(CreateRandomPassword))]
        [LocDescription("PropDesc_RandomPassword", typeof(CreateRandomPassword))]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ShowInWFSEditors]
        [Browsable(true)]
        [OutputAttribute]
        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        [DebuggerNonUserCode]
        private void InitializeComponent() 
        {
            this.Name = "createPassword";
        }

        /// <summary>
        /// Returns a uniform integer in [0, maxValue) built from four random bytes. Any maxValue of
        /// 1 or less returns 0 without drawing.
        /// </summary>
        private static int NextRandom(RandomNumberGenerator rng, int maxValue)
        {
            if (maxValue <= 1)
            {
                return 0;
            }
            byte[] buffer = new byte[4];
            uint range = (uint)maxValue;
            // Rejection limit that removes modulo bias. For maxValue 4, uint.MaxValue % 4 is 3, so
            // limit is 4294967292, and the 4294967292 accepted values split evenly into four
            // residues.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(value % range);
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ExpandStringProperties(executionContext.Activity);
            try
            {
                String passwdString = "";

                // Only an upper bound is enforced here. A value of 128 passes, while zero or a
                // negative value falls through to the ten-character floor below.
                int iPasswdLength = LocalUtilities.ConvertObjectToInt32(MinLength);
                if (iPasswdLength > 128) //AD supports a max passwod length of 128
                {
                    // This ArgumentException is caught by the handler at the end of the method and
                    // rethrown as a plain Exception with formatted text.
                    throw new ArgumentException(string.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_MinimumPasswordLength,128));
                }

                String CAPLETTER_STRING = Properties.Resources.Password_CapitalLetters;
                String SMLLETTER_STRING = Properties.Resources.Password_LowerCaseLetters;
                String NUMBER_STRING = Properties.Resources.Password_Numbers;
                String SPECIALCHAR_STRING = Properties.Resources.Password_SpecialCharacters;

                // Class indexes are positional: 0 capitals, 1 lower case, 2 numbers, 3 special
                // characters. The StartCharType mapping and usedCharClasses both rely on this
                // order.
                Collection<string> strArray = new Collection<string>();
                strArray.Add(CAPLETTER_STRING);
                strArray.Add(SMLLETTER_STRING);
                strArray.Add(NUMBER_STRING);
                strArray.Add(SPECIALCHAR_STRING);

                // One counter per entry in strArray, counting how many characters of that class
                // have been appended.
                List<int> usedCharClasses = new List<int>();
                usedCharClasses.Add(0);
                usedCharClasses.Add(0);
                usedCharClasses.Add(0);
                usedCharClasses.Add(0);

                int passwordLength = iPasswdLength;
                // Target length is the larger of 10 and MinLength. For example, MinLength 6 still
                // yields at least 10 characters, and MinLength 20 yields at least 20.
                int minLengthForComplexity = 10;
                if (passwordLength > minLengthForComplexity)
                    minLengthForComplexity = passwordLength;

                RandomNumberGenerator r = RandomNumberGenerator.Create();
                int charClass;

                if (StartCharType == PswdMustStartType.CAPITAL_LETTER)
                {
                    charClass = 0;
                }
                else if (StartCharType == PswdMustStartType.lower_case_letter)
                {
                    charClass = 1;
                }
                else if (StartCharType == PswdMustStartType.Number)
                {
                    charClass = 2;
                }
                else if (StartCharType == PswdMustStartType.Special_Character)
                {
                    charClass = 3;
                }
                else
                {
                    // Any StartCharType not matched above, such as Anything, picks the first
                    // character's class at random.
                    charClass = NextRandom(r, strArray.Count);
                }
                // The first character counts toward its class's quota of two, like every later
                // character.
                usedCharClasses[charClass]++;
                int index = NextRandom(r, strArray[charClass].Length);
                passwdString += strArray[charClass][index];

                // Fills with characters from uniformly random classes until the target length is
                // reached; the class balance is fixed afterwards.
                while ((passwdString.Length < minLengthForComplexity))
                {
                    charClass = NextRandom(r, strArray.Count);
                    usedCharClasses[charClass]++;
                    index = NextRandom(r, strArray[charClass].Length);
                    passwdString += strArray[charClass][index];
                }

                // Classes still short of two occurrences; the loop below runs until this list is
                // empty.
                List<int> allowedCharacterClasses = new List<int>(); // classes used fewer than twice so far
                for (int i = 0; i < usedCharClasses.Count; i++)
                {
                    if (usedCharClasses[i] < 2)
                    {
                        allowedCharacterClasses.Add(i);
                    }
                }

                // Appends characters past the target length when needed. For example, counts of 4,
                // 3, 3 and 0 after ten characters leave only class 3 allowed, so two special
                // characters are added and the password ends with twelve.
                while (allowedCharacterClasses.Count > 0)
                {
                    if (allowedCharacterClasses.Count == 1)
                    {
                        charClass = allowedCharacterClasses[0];
                    }
                    else
                    {
                        // With two or more classes still short, a class is drawn from all four. A
                        // draw that hits a class already at two appends nothing and the loop tries
                        // again.
                        charClass = NextRandom(r, strArray.Count);
                    }
                    if (allowedCharacterClasses.Contains(charClass))
                    {
                        usedCharClasses[charClass]++;
                        index = NextRandom(r, strArray[charClass].Length);
                        passwdString += strArray[charClass][index];
                        // The list is rebuilt from the counters after each append, so a class
                        // leaves it once its count reaches two.
                        allowedCharacterClasses.Clear();
                        for (int i = 0; i < usedCharClasses.Count; i++)
                        {
                            if (usedCharClasses[i] < 2)
                            {
                                allowedCharacterClasses.Add(i);
                            }
                        }
                    }
                }
                // Assigned only after every class quota is met; an exception leaves Password
                // unchanged.
                Password = passwdString;

            }
            catch (Exception ex)
            {
                // Every failure, including the length check above, is rethrown as a plain
                // Exception. It carries only this formatted message plus the inner exception's
                // text when one exists.
                String exceptionMessage = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    exceptionMessage += string.Format(Properties.Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(exceptionMessage);
            }
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>
    /// Design-time validation for CreateRandomPassword. An activity whose Parent is null gets an
    /// empty error collection.
    /// </summary>
    public class CreateRandomPasswordValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CreateRandomPassword thisActivity = obj as CreateRandomPassword;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (thisActivity != null && thisActivity.Parent != null)
            {
                // The range check runs only when ValidateObjectBindings returns false. It parses
                // the string form of MinLength as an Int32 between 10 and 128.
                if (!LocalUtilities.ValidateObjectBindings(thisActivity, CreateRandomPassword.MinLengthProperty, thisActivity.MinLength, ref validationErrors))
                {
                    LocalUtilities.ValidateStringAsInt32(thisActivity, CreateRandomPassword.MinLengthProperty, thisActivity.MinLength.ToString(), 10, 128, ref validationErrors);
                }
                LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
