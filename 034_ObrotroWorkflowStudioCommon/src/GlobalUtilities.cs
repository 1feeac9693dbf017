using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Global Utility Functions
    /// </summary>
    public class GlobalUtilities
    {
        /// <summary>
        /// Holds the three localized dropdown choices in this order: True, False, Conditional.
        /// IsConditionTrue also accepts the True and False entries as constants.
        /// </summary>
        public static string[] BoolValues = new string[] {Obrotro.WorkflowStudio.WFSResources.Properties.Resources.BoolDropdown_True, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.BoolDropdown_False, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.BoolDropdown_Conditional};
        /// <summary>
        /// The activity group takes letters, digits and underscores, and the path group also allows
        /// dots for sub-properties. "[Activity=copy1, Path=Result.Name]" gives activity "copy1" and
        /// path "Result.Name".
        /// </summary>
        public const string REGEX_BINDING_FORMAT = @"\[Activity=(?<activity>[a-zA-Z0-9_]+),\s*Path=(?<path>[a-zA-Z0-9_.]+)]";

        /// <summary>
        /// A simple interface that allows us to get and/or set the type of the objects contained within the collection
        /// </summary>
        public interface IExtendedCollectionType
        {
            System.Type InnerType { get; set; }
        }

        /// <summary>
        /// This function checks to see if a WFS Project file is exists in a certain location.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool ProjectExists(string path, string name)
        {
            // The trailing backslash lets the folder and name join cleanly. The project file is
            // expected at path\name\name plus the project extension, so "C:\Work" and "Flow" give
            // "C:\Work\Flow\Flow" followed by the extension. A null path throws.
            if (path.EndsWith(@"\", StringComparison.OrdinalIgnoreCase) == false)
            {
                path += @"\";
            }
            String fileFullPath = path + name + "\\" + name + EnglishOnly.WFS_Project_File_Extension;
            if (File.Exists(fileFullPath) == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// To check if a file exists on the disk.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static bool FileExists(String FilePath)
        {
            // Null, empty, and any path FileInfo rejects (bad characters, too long, unsupported
            // format) give false instead of throwing. A path that names a directory also gives
            // false.
            if (FilePath == null) return false;
            if (FilePath.Length <= 0) return false;
            try
            {
                FileInfo File = new FileInfo(FilePath.ToString());
                if (File.Exists) return true;
                else return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the Directory Path from the full file path.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static String DirectoryPath(String FileName)
        {
            FileInfo File = new FileInfo(FileName.ToString());
            return File.DirectoryName.ToString();
        }
        /// <summary>
        /// Returns the File Name from the full file path
        /// </summary>
        /// <param name="FullPath"></param>
        /// <returns></returns>
        public static String FileName(String FullPath)
        {
            FileInfo File = new FileInfo(FullPath.ToString());
            return File.Name.ToString();
        }
        /// <summary>
        /// Checks to see if a file name is valid
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="IsAPath"></param>
        /// <returns></returns>
        public static bool IsValidFileName(String FileName, bool IsAPath)
        {
            try
            {
                if (FileName == null) return false;
                if (IsAPath == false)
                {
                    // A bare name may not contain path separators, the drive colon, wildcards,
                    // quotes, angle brackets, the pipe or a newline.
                    String ForbiddenCharacters = "\n\\/:*?\"<>|";
                    if (-1 != FileName.IndexOfAny(ForbiddenCharacters.ToCharArray()))
                    {
                        return false;
                    }
                }
                // Constructing FileInfo does not touch the disk. It is used only so that malformed
                // paths throw into the catch; the file need not exist.
                FileInfo File = new FileInfo(FileName.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Checks to see if a file exists and has read only flag set.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool FileIsReadOnly(String FileName)
        {
            if (FileName.Length > 0)
            {
                FileInfo File = new FileInfo(FileName.ToString());
                if (File.IsReadOnly == true) return true;
                else return false;
            }
            else return false;
        }
        /// <summary>
        /// Resets the Read Only flag.
        /// </summary>
        /// <param name="FileName"></param>
        public static void FileRemoveReadOnly(String FileName)
        {
            if (FileName.Length > 0)
            {
                FileInfo File = new FileInfo(FileName.ToString());
                // Setting Normal clears every other attribute as well, such as Hidden and Archive,
                // not just ReadOnly.
                File.Attributes = FileAttributes.Normal;
            }
        }
        /// <summary>
        /// Checks to see if a directory exists on disk.
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <returns></returns>
        public static bool DirectoryExists(String DirectoryPath)
        {
            DirectoryInfo Folder = new DirectoryInfo(DirectoryPath);
            if (Folder.Exists == true) return true;
            else return false;
        }
        /// <summary>
        /// Creates a directory if one doesnt exist.
        /// </summary>
        /// <param name="DirectoryPath"></param>
        /// <returns></returns>
        public static bool CreateDirectory(String DirectoryPath)
        {
            // An existing folder counts as success, and Create also makes any missing parent
            // folders. A path DirectoryInfo rejects throws from the existence check, which sits
            // outside the try.
            if (DirectoryExists(DirectoryPath) == false)
            {
                DirectoryInfo Folder = new DirectoryInfo(DirectoryPath);
                try
                {
                    Folder.Create();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else return true;
        }
        /// <summary>
        /// Deletes a file if one exists on the file system.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="eOut"></param>
        /// <returns></returns>
        public static bool DeleteFile(String FileName, out System.Exception eOut)
        {
            // An empty name and a file that is not there both count as success. eOut is non-null
            // only when Delete throws. A null name throws.
            if (FileName.Length > 0)
            {
                FileInfo File = new FileInfo(FileName);
                try
                {
                    if (File.Exists) File.Delete();
                    eOut = null;
                    return true;
                }
                catch (System.Exception e)
                {
                    eOut = e;
                    return false;
                }
            }
            else
            {
                eOut = null;
                return true;
            }
        }
        /// <summary>
        /// Strip the leading and trailing Double Quotes ("), useful for decoding the condition parameter
        /// from an IF Controller activity.
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        private static String StripDoubleQuotes(String Input)
        {
            // At most one quote is removed from each end, after trimming. "abc" in quotes gives
            // abc, a lone quote gives an empty string, and inner quotes and spaces inside the
            // quotes are kept.
            String buffer = Input.Trim();
            if (buffer.StartsWith("\"", StringComparison.OrdinalIgnoreCase) == true)
            {
                buffer = buffer.Substring(1, buffer.Length - 1);
            }
            if (buffer.EndsWith("\"", StringComparison.OrdinalIgnoreCase) == true)
            {
                buffer = buffer.Substring(0, buffer.Length - 1);
            }
            return buffer;
        }
        /// <summary>
        /// This function will evaluate the condition given in the If Controller Activity
        /// </summary>
        /// <param name="ExpCondition"></param>
        /// <returns></returns>
        public static bool IsConditionTrue(String ExpCondition)
        {
            #region Condition Tests
            // Operators are tried in this fixed order, and the first one found anywhere in the
            // text wins. <>, !=, >= and <= are tested before <, > and =, because otherwise "a >=
            // b" would be split at "=". Matching is by plain substring, so an operand that itself
            // contains an operator's text is treated as that operator.
            if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_NE.ToUpperInvariant())) // -NE
            {
                String delimiter = EnglishOnly.Operand_NE;
                // The split happens at the first occurrence of the operator. Everything after it
                // becomes the right operand, including any later operator text: for "a OP b OP c"
                // the right side is "b OP c".
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                // A numeric comparison is used only when both sides parse as doubles under the
                // current culture. Otherwise the sides are compared as text, ignoring case. For
                // example, "010" and "10" are equal as numbers, and "abc" and "ABC" are equal as
                // text.
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue != dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) != 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_LessGreater)) // <>
            {
                String delimiter = EnglishOnly.Operand_LessGreater;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue != dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) != 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_NotEqual))// !=
            {
                String delimiter = EnglishOnly.Operand_NotEqual;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue != dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) != 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_GE.ToUpperInvariant())) // -GE
            {
                String delimiter = EnglishOnly.Operand_GE;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue >= dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) >= 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_GreaterEqual))// >=
            {
                String delimiter = EnglishOnly.Operand_GreaterEqual;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue >= dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) >= 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_LE.ToUpperInvariant())) // -LE
            {
                String delimiter = EnglishOnly.Operand_LE;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue <= dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) <= 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_LessEqual)) // <=
            {
                String delimiter = EnglishOnly.Operand_LessEqual;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue <= dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) <= 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_LT.ToUpperInvariant())) // -LT
            {
                String delimiter = EnglishOnly.Operand_LT;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue < dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) < 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_LessThan))// <
            {
                String delimiter = EnglishOnly.Operand_LessThan;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue < dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) < 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_GT.ToUpperInvariant())) // -GT
            {
                String delimiter = EnglishOnly.Operand_GT;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue > dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) > 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_GreaterThan)) // >
            {
                String delimiter = EnglishOnly.Operand_GreaterThan;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue > dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) > 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_EQ.ToUpperInvariant())) // -EQ
            {
                String delimiter = EnglishOnly.Operand_EQ;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue == dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) == 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_Equals) && !ExpCondition.Contains(EnglishOnly.Operand_EqualsEquals)) // =
            {
                String delimiter = EnglishOnly.Operand_Equals;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue == dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) == 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Contains(EnglishOnly.Operand_EqualsEquals)) // ==
            {
                String delimiter = EnglishOnly.Operand_EqualsEquals;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                double dLeftValue = 0, dRightValue = 0;
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if ((Double.TryParse(LeftValue, out dLeftValue) == true) && (Double.TryParse(RightValue, out dRightValue) == true))
                {
                    // Try to Compare Double Values
                    if (dLeftValue == dRightValue) return true;
                    else return false;
                }
                else
                {
                    if (String.Compare(LeftValue, RightValue, StringComparison.OrdinalIgnoreCase) == 0) return true;
                    else return false;
                }
            }
            else if (ExpCondition.Equals(EnglishOnly.Const_PSTrue, StringComparison.CurrentCultureIgnoreCase) == true ||
                ExpCondition.Equals(EnglishOnly.Const_True, StringComparison.CurrentCultureIgnoreCase) == true ||
                ExpCondition.Equals(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.BoolDropdown_True, StringComparison.CurrentCultureIgnoreCase) == true)
            {
                // The plain true/false constants are checked only after every comparison operator,
                // so text that contains any operator never reaches them. The comparison is against
                // the whole string, so surrounding spaces prevent a match.
                return true;
            }
            else if (ExpCondition.Equals(EnglishOnly.Const_PSFalse, StringComparison.CurrentCultureIgnoreCase) == true ||
                ExpCondition.Equals(EnglishOnly.Const_False, StringComparison.CurrentCultureIgnoreCase) == true ||
                ExpCondition.Equals(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.BoolDropdown_False, StringComparison.CurrentCultureIgnoreCase) == true)
            {
                return false;
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_Contains.ToUpperInvariant())) // -Contains
            {
                String delimiter = EnglishOnly.Operand_Contains;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                // String.Contains is ordinal and case-sensitive, even though the operator itself
                // was found ignoring case. An empty right side always counts as contained.
                if (LeftValue.Contains(RightValue)) return true;
                else return false;
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_NotContains.ToUpperInvariant())) // -NotContains
            {
                String delimiter = EnglishOnly.Operand_NotContains;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                if (LeftValue.Contains(RightValue)) return false;
                else return true;
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_Like.ToUpperInvariant())) // -Like
            {
                String delimiter = EnglishOnly.Operand_Like;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                // Backslashes are doubled first, so the backslashes added by the following
                // replacements are not doubled again. '*' and '?' are replaced last, so the \S
                // they introduce stays regex syntax. The pattern is not anchored and can match
                // anywhere in the left side: "a*c" becomes a\S*c and matches "xxabcxx".
                RightValue = RightValue.Replace("\\", "\\\\");
                RightValue = RightValue.Replace("$", "\\$");
                RightValue = RightValue.Replace("^", "\\^");
                RightValue = RightValue.Replace("{", "\\{");
                RightValue = RightValue.Replace("(", "\\(");
                RightValue = RightValue.Replace("|", "\\|");
                RightValue = RightValue.Replace(")", "\\)");
                RightValue = RightValue.Replace("}", "\\}");
                RightValue = RightValue.Replace("+", "\\+");
                RightValue = RightValue.Replace("*", "\\S*");
                // Each '?' becomes \S+, one or more non-space characters, so "a?c" matches "abc"
                // and also "abbc".
                RightValue = RightValue.Replace("?", "\\S+");
                if (Regex.IsMatch(LeftValue, RightValue, RegexOptions.IgnoreCase) == true) return true;
                else return false;
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_NotLike.ToUpperInvariant())) // -NotLike
            {
                String delimiter = EnglishOnly.Operand_NotLike;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());

                RightValue = RightValue.Replace("\\", "\\\\");
                RightValue = RightValue.Replace("$", "\\$");
                RightValue = RightValue.Replace("^", "\\^");
                RightValue = RightValue.Replace("{", "\\{");
                RightValue = RightValue.Replace("(", "\\(");
                RightValue = RightValue.Replace("|", "\\|");
                RightValue = RightValue.Replace(")", "\\)");
                RightValue = RightValue.Replace("}", "\\}");
                RightValue = RightValue.Replace("+", "\\+");
                // Unlike -Like, the pattern is wrapped in \b, so a match must start and end on
                // word boundaries. "cat" is found in "a cat sat", giving false, but not in
                // "concatenate", giving true.
                RightValue = "\\b" + RightValue.Replace("*", "\\S*") + "\\b";
                RightValue = RightValue.Replace("?", "\\S+");

                if (!Regex.IsMatch(LeftValue, RightValue, RegexOptions.IgnoreCase)) return true;
                else return false;
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_Match.ToUpperInvariant())) // -Match
            {
                String delimiter = EnglishOnly.Operand_Match;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                // A pattern that starts with '*' has nothing to repeat, and Regex would throw
                // ArgumentException. Prefixing '.' turns it into ".*", so "*.log" becomes
                // ".*.log".
                if (RightValue.StartsWith("*", StringComparison.CurrentCultureIgnoreCase))
                {
                    RightValue = "." + RightValue;
                }
                // Apart from that, the right side is used as a regular expression exactly as
                // written, unanchored and case-insensitive. A pattern that does not parse throws
                // ArgumentException out of this method.
                if (Regex.IsMatch(LeftValue, RightValue, RegexOptions.IgnoreCase) == true) return true;
                else return false;
            }
            else if (ExpCondition.ToUpperInvariant().Contains(EnglishOnly.Operand_NoMatch.ToUpperInvariant())) // -NoMatch
            {
                String delimiter = EnglishOnly.Operand_NoMatch;
                int DelimPos = ExpCondition.IndexOf(delimiter, StringComparison.CurrentCultureIgnoreCase);
                String LeftValue = StripDoubleQuotes(ExpCondition.Substring(0, DelimPos).Trim());
                String RightValue = StripDoubleQuotes(ExpCondition.Substring(DelimPos + delimiter.Length, ExpCondition.Length - (DelimPos + delimiter.Length)).Trim());
                // The right side goes to Regex as written, without the leading '*' adjustment made
                // for -Match. A pattern that does not parse throws ArgumentException.
                if (!Regex.IsMatch(LeftValue, RightValue, RegexOptions.IgnoreCase)) return true;
                else return false;
            }
            #endregion
            // Empty text, and text with no recognised operator or constant, evaluates to false. A
            // null condition throws before any branch runs.
            return false;
        }
        /// <summary>
        /// Check to see if the current executing process is executing in a interactive session or console session
        /// If it is a background process (window service) this will return false.
        /// </summary>
        /// <returns></returns>
        public static bool IsInteractiveSession()
        {
            // This is false for a Windows service or any other process running without a desktop.
            return Environment.UserInteractive;
        }


        /// <summary>
        /// Returns the file time stamp
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static DateTime GetFileLastModifiedDate(String FilePath)
        {
            // A missing file gives DateTime.Now, so callers cannot tell a missing file from one
            // written just now. LastWriteTime is in local time.
            if (FileExists(FilePath) == true)
            {
                FileInfo File = new FileInfo(FilePath); 
                return File.LastWriteTime;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// To convert a string into two digits, i.e. 1 to 01
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        public static String ConvertToTwoDigitString(int Number)
        {
            // 7 gives Number_Zero followed by "7". 10 and above are returned unchanged, so 123
            // stays "123". Negative numbers also get the prefix.
            if (Number < 10)
            {
                return EnglishOnly.Number_Zero + Number.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                return Number.ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Check if the Email Address is valid
        /// </summary>
        /// <param name="Address"></param>
        /// <returns></returns>
        public static bool IsValidEmailAddress(String Address)
        {
            try
            {
                // MailAddress also accepts a display name with the address in angle brackets. Null
                // and empty text throw inside the try and give false.
                new MailAddress(Address);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a string to evaluated to a valid value for <see cref="int"/>
        /// </summary>
        /// <param name="value">Input string</param>
        /// <returns>true if value can be converted to an <see cref="int"/> , false otherwise</returns>
        public static bool IsValidIntValue(string value)
        {
            int temp;
            // TryParse uses the current culture and integer style. It returns false for null,
            // empty or out-of-range text instead of throwing.
            if (Int32.TryParse(value, out temp))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a string is a valid value for <see cref="uint"/>
        /// </summary>
        /// <param name="value">Input cstring</param>
        /// <returns>true if string can be converted to a <see cref="uint"/> , false otherwise</returns>
        public static bool IsValidUIntValue(string value)
        {
            uint temp;
            if (UInt32.TryParse(value, out temp))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if the given string can be converted into a valid <see cref="uint"/> and
        /// lies between the given minimum and maximum range.
        /// </summary>
        /// <param name="value">Input string</param>
        /// <param name="Min">Minimum value in the expected range</param>
        /// <param name="Max">Maximum value in the expected range</param>
        /// <returns>true if value can be converted to a <see cref="uint"/>
        /// and lies between the specified minimum and maximum range , inclusive of both the values; false otherwise</returns>
        public static bool IsValidUIntValue(string value, uint Min, uint Max)
        {
            uint temp;
            // Min and Max are inclusive. With 1 and 65535, "0" fails and "65535" passes. A Min
            // greater than Max rejects everything.
            if (UInt32.TryParse(value, out temp) && (temp >= Min) && (temp <= Max))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a string can be converted to a valid value for <see cref="ulong"/>
        /// </summary>
        /// <param name="value">Input string</param>
        /// <returns>true if value can be converted to a <see cref="ulong"/>; false otherwise</returns>
        public static bool IsValidULongValue(string value)
        {
            ulong temp;
            if (ulong.TryParse(value, out temp))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a string can be converted to a valid value for <see cref="UInt32"/>
        /// </summary>
        /// <param name="value">Input string</param>
        /// <returns>true if value can be converted to an <see cref="UInt32"/>; false otherwise</returns>
        public static bool IsValidUInt32Value(string value)
        {
            UInt32 temp;
            if (UInt32.TryParse(value, out temp))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a string can be converted to a valid value for <see cref="UInt64"/>
        /// </summary>
        /// <param name="value">Input string</param>
        /// <returns>true if value can be converted to an <see cref="UInt64"/>; false otherwise</returns>
        public static bool IsValidUInt64Value(string value)
        {
            UInt64 temp;
            if (UInt64.TryParse(value, out temp))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a string can be evaluated to a valid value for <see cref="DateTime"/>
        /// </summary>
        /// <param name="value">Input string</param>
        /// <returns>true if value can be converted to an <see cref="DateTime"/>; false otherwise</returns>
        public static bool IsValidDateTimeValue(string value)
        {
            DateTime temp;
            if (DateTime.TryParse(value, out temp))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a string evaluates to a valid value for <see cref="System.Guid"/>
        /// </summary>
        /// <param name="value">Input string</param>
        /// <returns>true if value can be converted to an <see cref="System.Guid"/>; false otherwise</returns>
        public static bool IsValidGuidValue(string value)
        {
            try
            {
                // The Guid constructor accepts the 32-digit, hyphenated, braced, parenthesised and
                // hex-array forms. Null and malformed text both end up in the catch.
                System.Guid guid = new System.Guid(value);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// To check if a given string is valid  conditional condition activity input
        /// Such a string should be of the following nature
        /// 
        /// Left_Opernad -operator Right_Operand
        /// 
        /// where,
        /// 
        /// Left_Operand may be one of the following
        /// [a-zA-Z0-9_]+
        /// "[\\$.*_0-9a-zA-Z\-]+"
        /// Right_Operand may be one of the following
        /// [a-zA-Z0-9_]+
        /// "[*_0-9a-zA-Z$.*\_\-\[\]]+"
        /// 
        /// operator may be one of the following
        /// - [eqnltg]{1,2}
        /// - contains
        /// - notcontains
        /// - like
        /// - notlike
        /// - match
        /// - nomatch
        /// [\>\<]{1,2}
        /// [\=]{1,2}
        /// [!\=]{1}
        /// 
        /// </summary>
        /// <param name="value">String to check validity for</param>
        /// <returns>true if value can be evaluated to a valid conditional condition, false otherwise</returns>
        public static bool IsValidCondition(string value)
        {
            if (value != null)
            {
                // An optional leading "IF " and one pair of outer parentheses are removed before
                // matching, so IF ("a" -eq "b") is checked as "a" -eq "b".
                if (value.Trim().ToUpperInvariant().StartsWith("IF ",StringComparison.OrdinalIgnoreCase) == true)
                {
                    value = value.Substring(3, value.Length - 3).Trim();
                }
                if (value.Trim().ToUpperInvariant().StartsWith("(",StringComparison.OrdinalIgnoreCase) == true)
                {
                    value = value.Substring(1);
                }
                if (value.Trim().ToUpperInvariant().EndsWith(")",StringComparison.OrdinalIgnoreCase) == true)
                {
                    value = value.Substring(0, value.Length - 1);
                }
                // Each operand must be separated from the operator by at least one whitespace
                // character. The pattern is case-sensitive, so the word operators are accepted
                // here only in lower case, while IsConditionTrue finds them in any case.
                Regex conditionCheckRegEx = new Regex(@"^[a-zA-Z0-9$.*""_\-\,\=\[\]\s]+\s{1,}(-([eqnltg]{1,2}|contains|notcontains|like|notlike|match|nomatch)|[\>\<]{1,2}|[\=]{1,2}|[!\=]{1})\s{1,}[a-zA-Z0-9$.*""_\-\,\=\[\]\s]+$", RegexOptions.Compiled);
                return conditionCheckRegEx.IsMatch(value);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a given string can be evaluated to true/false or a valid condition and thus
        /// true/false.
        /// </summary>
        /// <param name="value">String input to check against.</param>
        /// <returns>true if value can be evaluated to a true/false condition.</returns>
        public static bool IsValidBooleanValue(string value)
        {
            if (value == null || value.Trim().Length == 0)
            {
                return false;
            }
            else if (value.Trim().ToUpperInvariant().Equals(EnglishOnly.LowerCaseTrue.ToUpperInvariant()) || value.Trim().ToUpperInvariant().Equals(EnglishOnly.LowerCaseFalse.ToUpperInvariant()))
            {
                // Only the words behind LowerCaseTrue and LowerCaseFalse are accepted as plain
                // values, in any case. Anything else must have condition syntax.
                return true;
            }
            else if (IsValidCondition(value))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To evaluate a string to its boolean true/false value based on the condition activity.
        /// </summary>
        /// <see cref="http://technet.microsoft.com/en-us/library/hh849879.aspx"/>
        /// <param name="value">String input</param>
        /// <returns>true if the given string satisfies either of the following,
        /// value = "true"
        /// value = "$True"
        /// value = "$Truex" (where x is a valid input per <see cref="IsConditionTrue(string)"/>
        /// Otherwise, false
        /// </returns>
        public static bool GetBooleanValue(string value)
        {
            // A null value throws here, and whitespace-only text is false. Other text goes to
            // IsConditionTrue, so anything it does not understand becomes false rather than an
            // error.
            if (value.Trim().Length == 0)
            {
                return false;
            }
            else if (value.Trim().ToUpperInvariant() == EnglishOnly.LowerCaseTrue.ToUpperInvariant())
            {
                return true;
            }
            else if (value.Trim().Equals(EnglishOnly.Const_PSTrue, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else if (IsConditionTrue(value))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if a given string evaluates to a valid <see cref="System.Guid"/>
        /// </summary>
        /// <param name="value">String value</param>
        /// <returns>true, if value can be evaluated to a valid <see cref="System.Guid"/>, false otherwise</returns>
        public static bool IsValidGUID(string value)
        {
            // Only the hyphenated 8-4-4-4-12 hex form is accepted, checked after trimming, and
            // each brace is optional on its own. A null value throws.
            Regex conditionCheckRegEx = new Regex(@"^(\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}){0,1}$", RegexOptions.Compiled);
            return conditionCheckRegEx.IsMatch(value.Trim());
        }

        /// <summary>
        /// Logs the given user supplied event
        /// </summary>
        /// <param name="EventID">Event Id.</param>
        /// <param name="EventType">The <see cref="EventLogEntryType"/> of the new event.</param>
        /// <param name="Message">Description about the event.</param>
        public static void LogEvent(int EventID, EventLogEntryType EventType, string Message)
        {
            string sSource = EnglishOnly.EventLogSource_WorkflowStudio;
            string sLog = EnglishOnly.EventLogName_Application;
            // Creating an event source needs administrative rights, and SourceExists searches
            // every log, including ones an ordinary user cannot read. A SecurityException from
            // either call reaches the caller.
            if (!EventLog.SourceExists(sSource))
            {
                EventLog.CreateEventSource(sSource, sLog);
            }
            // Message must not be null.
            EventLog.WriteEntry(sSource, Message.ToString(), EventType, EventID);
        }

        /// <summary>
        /// To test if a binding exists between a given property and its respective parent
        /// </summary>
        /// <param name="callingActivity">Activity whose binding is to be evaluated</param>
        /// <param name="boundProp">The <see cref="DependencyProperty"/> of the binding</param>
        /// <returns></returns>
        public static bool IsValidBinding(Activity callingActivity, DependencyProperty boundProp)
        {
            bool isValid = false;
            // The binding counts as valid when its Name resolves to an activity from the caller,
            // and the first segment of its path is a public property of that activity's runtime
            // type.
            ActivityBind binding = callingActivity.GetBinding(boundProp);
            if (binding != null)
            {
                Activity boundActivity = callingActivity.GetActivityByName(binding.Name);
                if (boundActivity != null)
                {
                    // Validate the path
                    string path = binding.Path;
                    // Only the first segment of a dotted path is checked. "Result.Length" is
                    // accepted when the bound activity has a public Result property.
                    if (path != null && path.Trim().Length > 0)
                    {
                        path = path.Trim();
                        // Check for the '.' which indicates a sub property
                        int subPropSepIndex = path.IndexOf('.');
                        if (subPropSepIndex != -1)
                        {
                            // ignore sub properties for the purpose of this validation
                            path = path.Substring(0, subPropSepIndex);
                        }
                        // Ensure that the path is a valid property on the boundActivity
                        PropertyInfo pi = boundActivity.GetType().GetProperty(path);
                        if (pi != null)
                        {
                            isValid = true;
                        }
                    }
                    if (!isValid && boundActivity.Parent == null)
                    {
                        // This could be a root activity. In which case we test the binding on a non-compiled activity, by looking
                        // for the property on the workflow class type
                        try
                        {
                            // Site is null outside a designer. Any failure here, such as no site,
                            // missing services or a null path reaching GetProperty, is swallowed
                            // and leaves the binding invalid.
                            IDesignerHost designerHost = boundActivity.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                            ITypeProvider typeProvider = boundActivity.Site.GetService(typeof(ITypeProvider)) as ITypeProvider;
                            if (typeProvider != null && designerHost != null)
                            {
                                // Even though the RootComponentClassName property looks like class name, it is infact a fully qualified namespace
                                // name.
                                string typeName = designerHost.RootComponentClassName;
                                Type type = typeProvider.GetType(typeName);
                                if (type != null)
                                {
                                    PropertyInfo pi = type.GetProperty(path);
                                    if (pi != null)
                                    {
                                        isValid = true;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Determines if an string passes validation for required passed in property. 
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="propString">string being validated</param>
        /// <param name="prop">dependency property</param>
        /// <returns></returns>
        public static bool StringValidates(Activity callingActivity, string propString, DependencyProperty prop)
        {
            if (propString == null || propString.Trim().Length == 0)
            {
                // An empty value passes only when a binding is set and resolves. A non-empty value
                // passes without inspecting either the text or any binding.
                if (callingActivity.IsBindingSet(prop) == false || (callingActivity.IsBindingSet(prop) == true && IsValidBinding(callingActivity, prop) == false))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// To check if a given string contains a binding definition within it.
        /// Eg. of such a string: - "[Activity=addressSupport1,Path=MaxSupportedWidth]"
        /// </summary>
        /// <param name="propString">string being validated</param>
        /// <returns>true if the string contains a binding definition within it, false otherwise</returns>
        public static bool StringContainsBindingString(string propString)
        {
            if (propString == null || propString.Trim().Length == 0)
            {
                return false;
            }
            else
            {
                // The match is unanchored and case-insensitive, so a binding anywhere in the text
                // counts. Whitespace is allowed only after the comma.
                Regex regExBindingString = new Regex(GlobalUtilities.REGEX_BINDING_FORMAT, RegexOptions.IgnoreCase);
                Match m = regExBindingString.Match(propString);
                if (m.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Determines if a password passes validation as a required property.
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="pwd">password being validated</param>
        /// <param name="prop">dependency property</param>
        /// <param name="errs">validationerrors to add any error to.</param>
        /// <param name="propertyName">name of the property being evaluated</param>
        /// <returns></returns>
        public static bool PasswordValidates(Activity callingActivity, EncryptedPasswordInfo pwd,
            DependencyProperty prop, ValidationErrorCollection errs, string propertyName)
        {
            try
            {
                // DecryptPassword can run up to twice here. Any exception it throws is reported as
                // a not-decrypted error rather than a missing password. An empty password still
                // passes when a valid binding will supply it.
                if (pwd == null || pwd.DecryptPassword() == null || pwd.DecryptPassword().Length == 0)
                {
                    if (callingActivity.IsBindingSet(prop) == false || (callingActivity.IsBindingSet(prop) == true && IsValidBinding(callingActivity, prop) == false))
                    {
                        if (errs != null)
                        {
                            // Both errors carry error number 101, are raised as errors rather than
                            // warnings, and are keyed to propertyName.
                            errs.Add(new ValidationError(String.Format(CultureInfo.CurrentUICulture, Obrotro.WorkflowStudio.Common.Resources.ValidationError_PasswordNotProvided, propertyName), 101, false, propertyName));
                        }
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                if (errs != null)
                {
                    errs.Add(new ValidationError(String.Format(CultureInfo.CurrentUICulture, Obrotro.WorkflowStudio.Common.Resources.ValidationError_PasswordNotDecrypted, new object[] { propertyName, e.Message }), 101, false, propertyName));
                }
                // Only the decryption failure is traced. A missing password is reported through
                // errs alone.
                TraceHelper.TraceException(SourceNameConstants.RUNTIME, TraceEventType.Error, e, 4331);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines if a guid passes validation as a required property. 
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="guid">guid being validated</param>
        /// <param name="prop">dependency property</param>
        /// <returns></returns>
        public static bool GuidValidates(Activity callingActivity, string guid, DependencyProperty prop)
        {
            // Missing or malformed GUID text still passes when a valid binding is set. The null
            // and empty checks come first so IsValidGUID never sees null.
            if (guid == null || guid.Length == 0 || IsValidGUID(guid) == false)
            {
                if (callingActivity.IsBindingSet(prop) == false || (callingActivity.IsBindingSet(prop) == true && IsValidBinding(callingActivity, prop) == false))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines if a binding passes validation as a required property. 
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="prop">dependency property</param>
        /// <returns></returns>
        public static bool BindingValidates(Activity callingActivity, DependencyProperty prop)
        {
            // A required binding must be both set and resolvable.
            if (callingActivity.IsBindingSet(prop) == false || (callingActivity.IsBindingSet(prop) == true && IsValidBinding(callingActivity, prop) == false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Retrieves the password value considering the encryption information available with the password definition.
        /// </summary>
        /// <param name="passwordObject"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static string GetPasswordValue(Object passwordObject, EncryptedPasswordInfo info)
        {
            // When an encryption type is set, the result comes only from DecryptPassword and
            // passwordObject is ignored. Otherwise the text of passwordObject is used, and null
            // gives an empty string.
            if (info != null && info.encryptionType != CTXPasswordEncryptionType.NotSet)
            {
                return info.DecryptPassword();
            }
            else
            {
                string pwd = "";
                if (passwordObject != null)
                {
                    pwd = passwordObject.ToString();
                }
                return pwd;
            }
        }

        /// <summary>
        /// Determines if a binding passes validation as an optional property
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="prop">dependency property</param>
        /// <returns></returns>
        public static bool OptionalBindingValidates(Activity callingActivity, DependencyProperty prop)
        {
            // An unset binding passes. Only a binding that is set but does not resolve fails.
            if (callingActivity.IsBindingSet(prop) == true && IsValidBinding(callingActivity, prop) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines if an string passes validation as an optional property. 
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="prop">dependency property</param>
        /// <returns></returns>
        public static bool OptionalStringValidates(Activity callingActivity, DependencyProperty prop)
        {
            // Same rule as OptionalBindingValidates. The value itself is not examined.
            if (callingActivity.IsBindingSet(prop) == true && IsValidBinding(callingActivity, prop) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines if an Int passes validation as an optional property. 
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="propString">numeric being validated (could be a Binding)</param>
        /// <param name="prop">dependency property</param>
        /// <returns></returns>
        public static bool OptionalInt32Validates(Activity callingActivity, string propString, DependencyProperty prop)
        {
            // This fails only when every term holds: the text is non-empty (or empty with a
            // working binding), it holds no binding text, no binding is set, and it does not parse
            // as an int. So empty text with no binding passes as an omitted value,
            // "[Activity=a1,Path=Count]" passes without parsing, and "abc" fails.
            if (StringValidates(callingActivity, propString, prop) == true &&
                StringContainsBindingString(propString) == false &&
                callingActivity.IsBindingSet(prop) == false && Int32Validates(propString) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines if an Int passes validation as an optional property. 
        /// </summary>
        /// <param name="callingActivity">caller</param>
        /// <param name="propString">numeric being validated (could be a Binding)</param>
        /// <param name="prop">dependency property</param>
        /// <returns></returns>
        public static bool OptionalUInt32Validates(Activity callingActivity, string propString, DependencyProperty prop)
        {
            // Same rule as OptionalInt32Validates, but with uint parsing, so "-1" fails.
            if (StringValidates(callingActivity, propString, prop) == true &&
                StringContainsBindingString(propString) == false &&
                callingActivity.IsBindingSet(prop) == false && UInt32Validates(propString) == false)
            {
                return false;
            }
            return true;
        }

        public static bool OptionalUInt64Validates(Activity callingActivity, string propString, DependencyProperty prop)
        {
            // Same rule as OptionalInt32Validates, but with ulong parsing.
            if (StringValidates(callingActivity, propString, prop) == true &&
                StringContainsBindingString(propString) == false &&
                callingActivity.IsBindingSet(prop) == false && UInt64Validates(propString) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whitespace-only text is rejected before delegating, and IsValidBooleanValue sees the
        /// trimmed text.
        /// </summary>
        public static bool BooleanValidates(string propString)
        {
            if (propString == null || propString.Trim().Length == 0)
            {
                return false;
            }
            return IsValidBooleanValue(propString.Trim().ToString());
        }

        public static bool Int32Validates(string propString)
        {
            try
            {
                // Parsing uses the current culture with integer style, so surrounding spaces and a
                // leading sign are accepted. Null, bad format and overflow all land in the catch,
                // so "2147483648" gives false.
                int.Parse(propString, CultureInfo.CurrentCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool UInt32Validates(string propString)
        {
            try
            {
                uint.Parse(propString, CultureInfo.CurrentCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool UIntValidates(string propString)
        {
            try
            {
                uint.Parse(propString, CultureInfo.CurrentCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool UInt64Validates(string propString)
        {
            try
            {
                ulong.Parse(propString, CultureInfo.CurrentCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool Int32Validates(string propString, Int32 Min, Int32 Max)
        {
            try
            {
                // Min and Max are inclusive. A Min greater than Max rejects everything.
                int num = int.Parse(propString, CultureInfo.CurrentCulture);
                if (num >= Min && num <= Max)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static bool DoubleValidates(string propString)
        {
            try
            {
                // The current culture decides the decimal and group separators, so the same text
                // can parse to different values on different machines.
                double.Parse(propString, CultureInfo.CurrentCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool DoubleValidates(string propString, double Min, double Max)
        {
            try
            {
                // Min and Max are inclusive, and the current culture decides the separators.
                double num = double.Parse(propString, CultureInfo.CurrentCulture);
                if (num >= Min && num <= Max)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static bool DecimalValidates(string propString)
        {
            try
            {
                decimal.Parse(propString, CultureInfo.CurrentCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool DecimalValidates(string propString, decimal Min, decimal Max)
        {
            try
            {
                // Min and Max are inclusive, and the current culture decides the separators.
                decimal num = decimal.Parse(propString, CultureInfo.CurrentCulture);
                if (num >= Min && num <= Max)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static string GetPropertyDisplayName(Activity callingActivity, string Property)
        {
            // Property must name a public property of the activity's runtime type. An unknown name
            // gives null, and the loop below then throws.
            PropertyInfo propertyInfo = callingActivity.GetType().GetProperty(Property.ToString());
            string defaultDisplayName = "";
            string locDisplayName = "";
            foreach (System.Attribute attribute in propertyInfo.GetCustomAttributes(true))
            {
                // Attribute types are compared exactly, so a subclass of either attribute is
                // ignored. A non-blank localized name wins over DisplayName, and with neither
                // present the result is an empty string.
                if (attribute.GetType() == typeof(DisplayNameAttribute))
                {
                    defaultDisplayName = ((DisplayNameAttribute)attribute).DisplayName;
                }
                if (attribute.GetType() == typeof(LocDisplayNameAttribute))
                {
                    locDisplayName = ((LocDisplayNameAttribute)attribute).DisplayName;
                }
            }
            if (locDisplayName != null && locDisplayName.Trim().Length > 0)
            {
                return locDisplayName;
            }
            else
            {
                return defaultDisplayName;
            }
        }

        /// <summary>
        /// Determines whether a folder path is correct
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public static bool IsValidFolderPath(string Path)
        {
            // Only absolute drive-letter paths pass: "C:\Temp\Out" is valid, while "C:\" alone,
            // relative paths and UNC paths are not, because at least one character must follow the
            // backslash. A null path throws.
            Regex conditionCheckRegEx = new Regex(@"^[a-zA-Z]\:\\[^\/\:*?""<>|]+$");
            return conditionCheckRegEx.IsMatch(Path);
        }

        /// <summary>
        /// Determines if a mac address was specified correctly
        /// </summary>
        /// <param name="callingActivity"></param>
        /// <param name="propString"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static bool MACAddressValidates(Activity callingActivity, string propString, DependencyProperty prop)
        {
            // The text is checked only when no working binding is set. A valid binding makes any
            // text acceptable, even empty text.
            if (callingActivity.IsBindingSet(prop) == false || (callingActivity.IsBindingSet(prop) == true && IsValidBinding(callingActivity, prop) == false))
            {
                if (propString == null || propString.Trim().Length == 0)
                {
                    return false;
                }
                // The address must be six colon-separated hex pairs, for example
                // 00:1A:2B:3C:4D:5E. Hyphen separators and surrounding spaces are rejected.
                Regex conditionCheckRegEx = new Regex(@"^[0-9a-fA-F]{2}:[0-9a-fA-F]{2}:[0-9a-fA-F]{2}:[0-9a-fA-F]{2}:[0-9a-fA-F]{2}:[0-9a-fA-F]{2}$");
                return conditionCheckRegEx.IsMatch(propString);
            }
            return true;
        }

        /// <summary>
        /// helper method to return the top level activity 
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static Activity GetTopLevelActivity(Activity a)
        {
            // Follows Parent links up to the root. Returns null for null input.
            if (a == null) return a;
            if (a.Parent == null)
            {
                return a;
            }
            return GetTopLevelActivity(a.Parent);
        }

        /// <summary>
        /// helper method to locate a specific composite activity within a parent (recursive depth first search)
        /// </summary>
        /// <param name="root"></param>
        /// <param name="activityTypeToFind"></param>
        /// <returns></returns>
        public static Activity FindActivity(CompositeActivity root, Activity a, string activityTypeToFind, Type subType)
        {
            // The search is depth-first in child order. A child matches only when its type name
            // equals activityTypeToFind, ignoring case, and its type strictly derives from
            // subType. A null subType, or subType itself, therefore never matches. Reaching the
            // calling activity ends the scan of that composite only; enclosing composites go on
            // with their later children.
            Activity activityFound = null;
            // safety net, if we get a null as root, just abort
            if (root != null)
            {
                // iterate through all children
                foreach (Activity child in root.Activities)
                {
                    // The activity being validated could be imported to another project and validation would invoked once the dependency is loaded; it will not be added to the flow of the workflow yet
                    if (child == a) break;

                    // SubType comparison takes into account activities that derive from the subType.
                    if (child.GetType().Name.Equals(activityTypeToFind, StringComparison.OrdinalIgnoreCase) && subType != null && child.GetType().IsSubclassOf(subType))
                    {
                        // A matching composite is returned without searching inside it.
                        activityFound = child;
                        break;
                    }
                    else if (child is CompositeActivity)
                    {
                        // If the child is another composite activity (not the target)...
                        activityFound = FindActivity((CompositeActivity)child, a, activityTypeToFind, subType);
                        if (activityFound != null)
                        {
                            break;
                        }
                    }

                }
            }
            return activityFound;
        }

        /// <summary>
        /// helper method to locate a specific activity within a given radius of another activity
        /// </summary>
        /// <param name="root"></param>
        /// <param name="activityTypeToFind"></param>
        /// <returns></returns>
        public static Activity FindActivityWithinContext(Activity a, string activityTypeToFind, Type subType)
        {
            // Determine the context of this execution
            CompositeActivity context = a.Parent;
            Activity activityFound = null;

            // Only the direct children of a's parent are considered, and only when that parent is
            // a dynamic activity. a itself is included if it matches. A null Parent throws.
            if (context.IsDynamicActivity)
            {
                // iterate through all children in this context
                foreach (Activity child in context.Activities)
                {
                    // SubType comparison takes into account activities that derive from the subType.
                    if (child.GetType().Name.Equals(activityTypeToFind, StringComparison.OrdinalIgnoreCase) && subType != null && child.GetType().IsSubclassOf(subType))
                    {
                        activityFound = child;
                        break;
                    }
                }
            }
            return activityFound;
        }

        public static int FindActivityCount(CompositeActivity root, Activity a, string activityTypeToFind, Type subType)
        {
            int activityCount = 0;
            // safety net, if we get a null as root, just abort
            if (root != null)
            {
                // iterate through all children
                foreach (Activity child in root.Activities)
                {
                    // The activity being validated could be imported to another project and validation would invoked once the dependency is loaded; it will not be added to the flow of the workflow yet
                    if (child == a) break;

                    // The matching rule and the stop at the calling activity are the same as in
                    // FindActivity. Here, though, a matching composite is also searched, so nested
                    // matches are counted as well.
                    if (child.GetType().Name.Equals(activityTypeToFind, StringComparison.OrdinalIgnoreCase) && subType != null && child.GetType().IsSubclassOf(subType))
                    {
                        activityCount++;
                    }
                    if (child is CompositeActivity)
                    {
                        // If the child is another composite activity count that too (not the target)...
                        activityCount += FindActivityCount((CompositeActivity)child, a, activityTypeToFind, subType);
                    }
                }
            }
            return activityCount;
        }

        /// <summary>
        /// helper method to check if there exists dependent activity for the calling activity
        /// </summary>
        /// <param name="callingActivity"></param>
        /// <param name="depActivityName"></param>
        /// <returns></returns>
        public static bool DependentActivityValidates(Activity callingActivity, string depActivityName, Type depActivitySubClass)
        {
            // The root must be a CompositeActivity or this cast throws. A null callingActivity
            // gives a null root, and the result is false.
            CompositeActivity c = (CompositeActivity)GetTopLevelActivity(callingActivity);
            Activity result = FindActivity(c, callingActivity, depActivityName, depActivitySubClass);
            if (result != null)
            {
                // found the required sibling
                return true;
            }

            return false;
        }

        /// <summary>
        /// helper method to check if exactly one dependent activity exists for the calling activity
        /// </summary>
        /// <param name="callingActivity"></param>
        /// <param name="depActivityName"></param>
        /// <returns></returns>
        public static bool OnlyOneDependentActivityValidates(Activity callingActivity, string depActivityName, Type depActivitySubClass)
        {
            CompositeActivity c = (CompositeActivity)GetTopLevelActivity(callingActivity);
            int depActivityCount = FindActivityCount(c, callingActivity, depActivityName, depActivitySubClass);
            // Zero matches and two or more matches both fail.
            if (depActivityCount == 1)
            {
                return true;
            }
            return false;
        }
    }
}
