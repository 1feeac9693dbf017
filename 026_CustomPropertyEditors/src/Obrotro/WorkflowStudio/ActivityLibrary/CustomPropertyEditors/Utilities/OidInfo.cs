/*
 * Loads name/OID tables from text files embedded in the assembly as manifest resources. Each
 * method opens its resource, reads it line by line, splits each line on commas and uses the first
 * two fields. mib.txt feeds three methods and traps_oid.txt feeds readTrapOID. A line that fails,
 * such as one with no comma or one whose key is already present, is dropped by the inner catch, so
 * the first occurrence of a key wins. Each call rereads its file and returns a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Obrotro.WorkflowStudio.Common;
namespace Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities
{
    class OidInfo
    {
        /// <summary>
        /// Reads all the OIDs to a Dictionary.
        /// </summary>
        public static Dictionary<string, string> ReadOIDs()
        {
            // Keyed by the first field, with the second field plus a leading dot as value; a line
            // "a,1.3" gives a → ".1.3".
            var mapTed = new Dictionary<string, string>();

            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities.mib.txt"))
            {
                // A failure outside the per-line handler is swallowed by the outer catch, and the
                // entries read so far are returned.
                TextReader manifestReader = null;
                try
                {
                    manifestReader = new StreamReader(manifestResourceStream);
                    var item = new string[2];
                    string readValue;

                    while ((readValue = manifestReader.ReadLine()) != null)
                    {
                        try
                        {
                            item = readValue.Split(new[] {','});
                            // item[1] throws for a line without a comma and Add throws for a
                            // repeated key; either way the catch below drops just that line, and
                            // fields past the second are ignored.
                            mapTed.Add(item[0], "." + item[1]);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    manifestReader.Close();
                }
            }
            return mapTed;
        }
        
        /// <summary>
        /// Reads all the OIDs to a Dictionary keyed by OID.
        /// </summary>
        public static Dictionary<string, string> ReadOID_name()
        {

            // The reverse of ReadOIDs: keyed by the second field with a leading dot, with the
            // first field as value, so "a,1.3" gives ".1.3" → a.
            Dictionary<string, string> mapTed = new Dictionary<string, string>();

            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities.mib.txt"))
            {
                TextReader manifestReader = null;
                try
                {
                    manifestReader = new StreamReader(manifestResourceStream);
                    string[] item = new string[2];
                    string readValue;

                    while ((readValue = manifestReader.ReadLine()) != null)
                    {
                        try
                        {
                            item = readValue.Split(new char[] { ',' });
                            mapTed.Add("." + item[1], item[0]);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    manifestReader.Close();
                }
            }
            return mapTed;
        }

        /// <summary>
        /// Gets intermediate nodes to a list.
        /// </summary>
        public static Dictionary<string, List<string>> getParentNode()
        {
            
            // Maps the second field of each group's opening line to that group's key, so that
            // later lines can find the list to append to.
            Dictionary<string, string> parentOID= new Dictionary<string,string> ();
            // Groups adjacent mib.txt lines. A line starts a new group, keyed by its first field
            // with an empty list, unless its second field begins with the current group's second
            // field plus a dot; in that case its first field joins that group's list. For "a,1.3",
            // "b,1.3.1", "c,1.4" the result is a → [b], c → []. Second fields are compared here
            // without a leading dot.
            Dictionary<string, List<string>> mapTed = new Dictionary<string, List<string>>();

            // Second field of the line that opened the current group; null until the first line is
            // read.
            string oidCheck = null;

            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities.mib.txt"))
            {
               TextReader manifestReader = null;
                try
                {
                    manifestReader = new StreamReader(manifestResourceStream);
                    string[] item = new string[2];
                    string readValue;

                    while ((readValue = manifestReader.ReadLine()) != null)
                    {
                        try
                        {
                            item = readValue.Split(new char[] { ',' });

                            if (oidCheck == null)
                            {
                                List<string> toBeAdded = new List<string>();
                                mapTed.Add(item[0], toBeAdded);
                                oidCheck = item[1];
                                parentOID.Add(oidCheck, item[0]);

                            }
                            else if (item[1].StartsWith(oidCheck + "."))
                            {
                                mapTed[parentOID[oidCheck]].Add(item[0]);
                            }
                            else
                            {
                                List<string> toBeAdded = new List<string>();
                                // Add runs before oidCheck is updated, so a line whose first field
                                // is already a key is dropped and the lines after it are still
                                // compared with the previous group.
                                mapTed.Add(item[0], toBeAdded);
                                oidCheck = item[1];
                                parentOID.Add(oidCheck, item[0]);
                               
                            }
                        }
                        catch(Exception)
                        {
                            
                        }
                    }
                
                }
                catch
                {
                }
                finally
                {
                    manifestReader.Close();
                }
            }
            return mapTed;
        }

        /// <summary>
        /// Gets the trap OID dictionnary
        /// </summary>
        /// <returns> A Dictionary that content every known OID associated to their name in the  ./Utilities/traps_oid.txt file</returns>
        public static Dictionary<string, string> readTrapOID()
        {

            // Trap table keyed by the second field with a leading dot, with the first field as
            // value: the OID-to-name form that ListEditor looks names up in.
            Dictionary<string, string> mapTed = new Dictionary<string, string>();

            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities.traps_oid.txt"))
            {
                TextReader manifestReader = null;
                try
                {
                    manifestReader = new StreamReader(manifestResourceStream);
                    string[] item = new string[2];
                    string readValue;

                    while ((readValue = manifestReader.ReadLine()) != null)
                    {
                        try
                        {
                            item = readValue.Split(new char[] { ',' });
                            // A line "x,1.3.6" is stored under ".1.3.6", the same form ListEditor
                            // gives a typed OID before looking it up.
                            mapTed.Add("."+item[1], (item[0]));

                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    manifestReader.Close();
                }
            }
            return mapTed;
        }
 

    }
}
