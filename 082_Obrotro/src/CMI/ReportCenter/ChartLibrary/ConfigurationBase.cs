/*
 * Reads a chart configuration XML file into a DataSet when a derived class is constructed, and
 * gives derived constructors static helpers that turn row values into typed settings. The file is
 * looked for in the directory returned by GetAssemblyLocation. It is tried first under a name
 * carrying the current UI language and then under the plain name. If neither exists or reading
 * fails, m_DataSet stays null. The Read helpers change the ref value only when the column holds a
 * valid value, so defaults set before the call survive missing or bad entries.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Obrotro.CMI.ReportCenter.ChartLibrary
{
    /// <summary>
    /// Loads a chart configuration file (preferring a UI culture specific version) and
    /// provides helpers to read typed values from it.
    /// </summary>
    internal abstract class ConfigurationBase
    {
        /// <summary>
        /// Null when no file was found or reading failed; derived classes test it before use.
        /// </summary>
        protected DataSet m_DataSet;

        protected ConfigurationBase(string configFileName)
        {
            FileStream stream = null;

            try
            {
                string location = GetAssemblyLocation();
                if (location != null && !location.Equals(string.Empty))
                {
                    string name = Path.GetFileNameWithoutExtension(configFileName);
                    string extension = Path.GetExtension(configFileName);
                    // Example: Chart.xml with UI language fr is first looked for as Chart.fr.xml.
                    string path = Path.Combine(location, name + "." + Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName + extension);

                    if (!File.Exists(path))
                    {
                        path = Path.Combine(location, configFileName);
                        if (!File.Exists(path))
                            return;
                    }

                    stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    if (stream != null)
                    {
                        m_DataSet = new DataSet();
                        m_DataSet.ReadXml(stream);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading discards a partly filled DataSet.
                m_DataSet = null;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Reads a color given by name, as "R=..;G=..;B=..;" components or as an ARGB integer.
        /// </summary>
        protected static bool ReadColor(DataRow row, string columnName, ref Color color)
        {
            try
            {
                // Accepts, in this order, a color name, R=/G=/B= components, or a decimal ARGB
                // integer; returns true only when color was set.
                string text = row[columnName] as string;
                if (text != null && text.Length > 0)
                {
                    text = text.Trim();

                    Color namedColor = Color.FromName(text);
                    // Color.FromName gives ARGB 0 for an unknown name, which moves parsing on to
                    // the other forms.
                    if (namedColor.ToArgb() != 0)
                    {
                        color = namedColor;
                        return true;
                    }

                    // Upper-casing lets r=, g= and b= match. When at least one component is
                    // present, any missing one becomes 0, so R=255; alone gives red.
                    text = text.ToUpper();
                    int red = ReadColorComponent("R=", text);
                    int green = ReadColorComponent("G=", text);
                    int blue = ReadColorComponent("B=", text);

                    if (red != -1 || green != -1 || blue != -1)
                    {
                        if (red == -1)
                            red = 0;
                        if (green == -1)
                            green = 0;
                        if (blue == -1)
                            blue = 0;

                        color = Color.FromArgb(red, green, blue);
                        return true;
                    }

                    // The untrimmed text is parsed here; a non-numeric value throws into the catch
                    // and the method returns false.
                    int argb = int.Parse(row[columnName] as string);
                    color = Color.FromArgb(argb);
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        private static int ReadColorComponent(string color, string entry)
        {
            int value = -1;

            try
            {
                // Returns -1 when the key is absent, when no ';' follows within 4 characters, or
                // when the value is not a number from 0 to 255. R=12;G=200; yields 12 for R=.
                int start = entry.IndexOf(color);
                if (start != -1)
                {
                    start += color.Length;
                    int end = entry.IndexOf(";", start, Math.Min(4, entry.Length - start));
                    if (end != -1)
                    {
                        value = int.Parse(entry.Substring(start, end - start));
                        if (value < 0 || value > 255)
                            value = -1;
                    }
                }
            }
            catch
            {
            }

            return value;
        }

        /// <summary>
        /// Keeps intValue when the column is missing or empty, is not an integer, or lies outside
        /// min to max inclusive.
        /// </summary>
        protected static void ReadInt(DataRow row, string columnName, int min, int max, ref int intValue)
        {
            try
            {
                int value = int.Parse(row[columnName] as string);
                if (value >= min && value <= max)
                    intValue = value;
            }
            catch
            {
            }
        }

        protected static void ReadFloat(DataRow row, string columnName, float min, float max, ref float floatValue)
        {
            try
            {
                // The file writes decimals with a dot, whatever the current culture.
                float value = float.Parse(row[columnName] as string, CultureInfo.InvariantCulture);
                if (value >= min && value <= max)
                    floatValue = value;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false and leaves stringValue unchanged when the column is missing or does not
        /// hold a string.
        /// </summary>
        protected static bool ReadString(DataRow row, string columnName, ref string stringValue)
        {
            try
            {
                stringValue = (string)row[columnName];
                return true;
            }
            catch
            {
            }

            return false;
        }

        protected static void ReadBool(DataRow row, string columnName, ref bool boolValue)
        {
            try
            {
                // bool.Parse accepts True or False in any case; anything else leaves boolValue
                // unchanged.
                boolValue = bool.Parse(row[columnName] as string);
            }
            catch
            {
            }
        }

        protected static void ReadFont(DataRow row, ref Font font)
        {
            try
            {
                // Family and size start from the current font, so each column overrides only its
                // own part.
                string familyName = font.FontFamily.Name;
                float size = font.Size;
                ReadString(row, "fontFamilyName", ref familyName);
                ReadFloat(row, "size", 1f, 100f, ref size);

                string styleText = null;
                FontStyle style = FontStyle.Regular;
                // A present style column builds the style from the words it contains, so Bold
                // Italic gives both, and text with none of them gives Regular. Without the column,
                // the current style is kept.
                if (ReadString(row, "style", ref styleText))
                {
                    if (styleText.IndexOf("Bold") != -1)
                        style |= FontStyle.Bold;
                    if (styleText.IndexOf("Italic") != -1)
                        style |= FontStyle.Italic;
                    if (styleText.IndexOf("Strikeout") != -1)
                        style |= FontStyle.Strikeout;
                    if (styleText.IndexOf("Underline") != -1)
                        style |= FontStyle.Underline;
                }
                else
                {
                    style = font.Style;
                }

                // If constructing the new font throws, font keeps its previous value.
                font = new Font(familyName, size, style);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Retrieves the directory of the first assembly on the call stack other than this one.
        /// </summary>
        private string GetAssemblyLocation()
        {
            // Used as the result when the stack walk finds no other assembly or fails.
            string location = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);

            try
            {
                StackTrace stackTrace = new StackTrace();
                string thisAssembly = stackTrace.GetFrame(0).GetMethod().DeclaringType.Assembly.FullName;

                // Frame 0 is this method, so the first frame from a different assembly gives the
                // directory the configuration files are read from.
                for (int i = 1; i < stackTrace.FrameCount; i++)
                {
                    Assembly assembly = stackTrace.GetFrame(i).GetMethod().DeclaringType.Assembly;
                    if (assembly.FullName != thisAssembly)
                    {
                        location = Path.GetDirectoryName(assembly.Location);
                        break;
                    }
                }
            }
            catch
            {
            }

            return location;
        }
    }
}
