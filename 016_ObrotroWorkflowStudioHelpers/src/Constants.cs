/*
 * Holds the string constants that XmlHelper passes as parameter names to its argument exceptions,
 * and the fallback values it uses when callers give no XML version or processing instruction
 * target and data.
 */
using System;

namespace Obrotro.WorkflowStudio.Helpers
{
    class Constants
    {
        /** <summary>
          * Argument variables
          * </summary> */
        #region Arguments
        public static String Argument_Doc = "doc";
        public static String Argument_SrcDoc = "srcDocument";
        public static String Argument_TgtDoc = "tgtDocument";
        public static String Argument_SrcNode = "srcNode";
        public static String Argument_Query = "query";
        public static String Argument_AttributeName = "attrName";
        public static String Argument_AttributeValue = "attrValue";
        /// <summary>
        /// Names both parameters in one string, used when SetNodeAttribute rejects a call in which
        /// the document and the source node are both null.
        /// </summary>
        public static String Argument_DocAndSrcNode = "doc,srcNode";
        public static String Argument_ParentNode = "parentNode";
        public static String Argument_NodeName = "nodeName";
        public static String Argument_NewNode = "newNode";
        #endregion

        /** <summary>
          * Xml variables
          * </summary> */
        #region XmlVariables
        public static string Xml_Version = "1.0";
        public static string Xml_ProcessingInstruction_DefaultName = "xml";
        public static string Xml_ProcessingInstruction_DefaultData = "version=\"1.0\" encoding=\"utf-8\"";
        #endregion
    }
}
