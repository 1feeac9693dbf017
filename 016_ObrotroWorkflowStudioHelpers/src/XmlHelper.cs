/*
 * Static helpers that read, write, create, copy and remove nodes and attributes in System.Xml
 * documents. Each helper finds its target either directly or through an XPath query run with
 * SelectSingleNode or SelectNodes. Most methods come in pairs: the XmlNode overload runs the query
 * from the given node and treats an empty query as that node itself, while the XmlDocument
 * overload usually requires a query. Every method first checks its arguments and throws
 * ArgumentNullException with a parameter name from Constants and a message from Resources, then
 * throws ArgumentException when a query matches nothing. No state is kept between calls; every
 * change is made in place on the documents passed in.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using Obrotro.WorkflowStudio.Helpers.Properties;

namespace Obrotro.WorkflowStudio.Helpers
{
    /** <summary>
      * This is the XmlHelper Class.  This class contains all the helper functions
      * that are used for handling XML files and XML parsing.
      * </summary> */
    public static class XmlHelper
    {
        /** <summary>
          * This function will add the XMLDECLARATION to the top of the XML document
          * (i.e., &lt;?xml version='1.0', standalone='yes'?>).  This document will be 
          * used to create the output in the end.
          * </summary>
          * 
          * <parameter>
          * An XmlDocument representing the source XML file that the XML declaration
          * will be added to.
          * 
          * <exceptions>
          * If the source XML doc is null, throws ArgumentNullException
          * 
          * <returns>
          * None
          * </returns> */
        public static void AddDeclaration(this XmlDocument doc, String version, String encoding, String standalone)
        {
            /** <argument_checks>
              * Verify the correct arguments have been passed in
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_AddDeclaration_Doc);
            }

            // If the parameter is not null and is greater than 0, set the variables
            String versionString = Constants.Xml_Version;
            // Encoding and standalone stay null unless given, so CreateXmlDeclaration leaves those
            // pseudo-attributes out, while the version always falls back to Constants.Xml_Version;
            // for example (null, "utf-8", "") yields version 1.0, encoding utf-8 and no
            // standalone.
            String encodingString = null;
            String standaloneString = null;

            // An empty string is treated the same as null for all three parameters, and each one
            // is decided on its own.
            if ((version != null) && (version.Length > 0))
            {
                versionString = version;
            }
            if ((encoding != null) && (encoding.Length > 0))
            {
                encodingString = encoding;
            }
            if ((standalone != null) && (standalone.Length > 0))
            {
                standaloneString = standalone;
            }

            // CreateXmlDeclaration throws ArgumentException for a version other than 1.0 or a
            // standalone value other than yes or no.
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration(versionString, encodingString, standaloneString);
            XmlElement root = doc.DocumentElement;
            // InsertBefore with the current document element puts the declaration ahead of the
            // root; when there is no root yet the reference is null and InsertBefore appends the
            // declaration at the end of the document's children.
            doc.InsertBefore(xmldecl, root);
        }

        /** <summary>
          * A helper function to add a processing instruction to the inputted xml
          * document.  This is used for XSLT processing.
          * </summary>
          * 
          * <parameter>
          * doc - XmlDocument representing the source XML file that we will add the
          * processing instruction to.
          * 
          * <exceptions>
          * If the doc is null, throws ArgumentNullException
          * 
          * <returns>
          * None
          * </returns> */
        public static void AddProcessingInstruction(XmlDocument doc, String target, String data)
        {
            /** <argument_checks>
             * Verify the correct arguments are being passed in.
             * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_AddProcessingInstr_Doc);
            }

            // If the parameter is not null and is greater than 0, set the variables
            String targetString = Constants.Xml_ProcessingInstruction_DefaultName;
            // Both values fall back to defaults from Constants, so a call with null target and
            // data builds an instruction whose target is xml and whose data is the version and
            // encoding pair.
            String dataString = Constants.Xml_ProcessingInstruction_DefaultData;

            // Only a non-empty target or data replaces its default, and the two are chosen
            // independently, so passing only data keeps the default target.
            if ((target != null) && (target.Length > 0))
            {
                targetString = target;
            }
            if ((data != null) && (data.Length > 0))
            {
                dataString = data;
            }

            XmlProcessingInstruction xslProcIntr = 
                doc.CreateProcessingInstruction(targetString, dataString);

            // As in AddDeclaration, the instruction lands directly before the root element, or at
            // the end of the document's children if there is no root yet.
            XmlElement root = doc.DocumentElement;
            doc.InsertBefore(xslProcIntr, root);
        }

        /** <summary>
         * This function will copy XML Nodes that match a certain query from 
         * one XML document to another.  If the src query is null, all 
         * nodes from the src will be copied, and appended to the destination
         * </summary>
         * 
         * <parameter> 
         * srcDocument - Source document that contains nodes to be cloned
         * srcQuery - Query to get the nodes to be cloned, nullable
         * tgtDocument - Target document where the nodes will be copied (appended)
         * tgtQuery - Query for the parent node where the nodes will be appended, 
         *            nullable
         * 
         * <exceptions>
         * ArgumentNullException - If the source or target document is null
         * 
         * <returns>None
         * </returns>
         */
        public static void CopyNodes(XmlDocument srcDocument, String srcQuery,
            XmlDocument tgtDocument, String tgtQuery)
        {
            /** <argument_checks>
             * Verify the correct arguments are being passed in.
             * </argument_checks> */
            if (srcDocument == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcDoc, Resources.NullArg_CopyNodes_SrcDoc);
            }
            // srcDocument and tgtDocument may be the same instance; ImportNode still makes a deep
            // copy, so the source nodes stay where they are.
            if (tgtDocument == null)
            {
                throw new ArgumentNullException(Constants.Argument_TgtDoc, Resources.NullArg_CopyNodes_TgtDoc);
            }
            
            /** <summary>
              * Initialize the arguments.
              * </summary> */
            XmlNode parentNode = null;
            // A missing or empty tgtQuery, or one that matches nothing, leaves parentNode null,
            // and the copies are then appended straight to the target document instead of to an
            // element; no exception is raised for an unmatched target query.
            if ((tgtQuery != null) && (0 < tgtQuery.Length))
            {
                // Only the first match receives the copies, unlike CopyNode, which adds a copy
                // under every matching node.
                parentNode = tgtDocument.SelectSingleNode(tgtQuery);
            }

            /** <summary>
              * Determine if the srcQuery is null, if so copy all nodes, else only copy nodes
              *  that match the query
              * </summary> */
            if ((srcQuery != null) && (0 < srcQuery.Length))
            {
                // Each matched node is imported with deep set to true, so its whole subtree is
                // copied into the target document's ownership and the source document itself is
                // not changed.
                XmlNodeList nodeList = srcDocument.SelectNodes(srcQuery);

                foreach (XmlNode node in nodeList)
                {
                    if (parentNode != null)
                    {
                        // ImportNode is needed because AppendChild throws ArgumentException for a
                        // node owned by a different document.
                        parentNode.AppendChild(tgtDocument.ImportNode(node, true));
                    }
                    else
                    {
                        // XmlDocument accepts an element appended directly to it only while it has
                        // no document element, so two matched elements, or one when the target
                        // already has a root, make AppendChild throw InvalidOperationException.
                        tgtDocument.AppendChild(tgtDocument.ImportNode(node, true));
                    }
                }
            }
            else
            {
                // Without a source query, the whole source document element is copied as a single
                // subtree; a source document with no root copies nothing and does not throw.
                XmlElement root = srcDocument.DocumentElement;
                if (root != null)
                {
                    if (parentNode != null)
                    {
                        parentNode.AppendChild(tgtDocument.ImportNode(root, true));
                    }
                    else
                    {
                        tgtDocument.AppendChild(tgtDocument.ImportNode(root, true));
                    }
                }
            }
        }   // End of CopyNodes

        /** <summary>
         * This function will copy an XML Node into another XML document.  If the
         * tgt query is null, the node is appended to the target document, else it is
         * appended to every node that matches the tgt query
         * </summary>
         * 
         * <parameter> 
         * srcNode - Source node to be cloned
         * tgtDocument - Target document where the node will be copied (appended)
         * tgtQuery - Query for the parent nodes where the node will be appended, 
         *            nullable
         * 
         * <exceptions>
         * ArgumentNullException - If the source node or target document is null
         * 
         * <returns>None
         * </returns>
         */
        public static void CopyNode(XmlNode srcNode, XmlDocument tgtDocument, String tgtQuery)
        {
            /** <argument_checks>
             * Verify the correct arguments are being passed in.
             * </argument_checks> */
            if (srcNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_CopyNode_SrcNode);
            }
            if (tgtDocument == null)
            {
                throw new ArgumentNullException(Constants.Argument_TgtDoc, Resources.NullArg_CopyNodes_TgtDoc);
            }

            /** <summary>
              * If the tgtQuery is not null, get the nodes, and append the nodes
              * else, just append to the document
              * </summary> */
            if ((tgtQuery != null) && (0 < tgtQuery.Length))
            {
                // Every node matched by tgtQuery gets its own deep import of srcNode, so three
                // matches yield three independent copies; a query that matches nothing copies
                // nothing and raises no error.
                XmlNodeList nodeList = tgtDocument.SelectNodes(tgtQuery);

                foreach (XmlNode node in nodeList)
                {
                    // A fresh ImportNode is made on each pass because a node can have only one
                    // parent; appending a single shared copy would move it from match to match and
                    // leave it only under the last one.
                    node.AppendChild(tgtDocument.ImportNode(srcNode, true));
                }
            }
            else
            {
                // With no query the copy goes directly under the document node, which for an
                // element XmlDocument only allows while the document has no document element yet.
                tgtDocument.AppendChild(tgtDocument.ImportNode(srcNode, true));
            }
        }   // End of CopyNode

        /** <summary>
          * Helper function to get the value of a node based on the
          * query passed in.  If the srcNode is null, throw an ArgumentNullException.
          * If the query is null, we return the InnerText of the srcNode. The srcNode
          * points to the node where the query starts, so it should be able to just pull data
          * from that node.
          * </summary>
          * 
          * <parameter>
          *     srcNode - XmlNode that we are using to get our data.  Cannot be null
          *     query - xPath query to point to the data we are looking for. Can be null.
          *         If null, just return the InnerText of the current node.  If neither is
          *         null, use the xPath query to get the data.
          * <returns>
          *     InnerText of the srcNode based on the xPath query passed in.
          *</returns> */
        public static String GetNodeValue(XmlNode srcNode, String query)
        {
            /** <argument_checking>
             * Verify the correct parameters have been passed in and are not null
             * </argument_checks> */
            if (srcNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_GetNodeValue_SrcNode);
            }

            /**<summary>
              * If the query is null, return the text element for the srcNode instead
              *</summary> */
            if ((query != null) && (query.Length > 0))
            {
                // The query is evaluated relative to srcNode, so a relative path looks beneath it
                // while a path starting with a slash searches from the document root; only the
                // first match in document order is used.
                XmlNode srcQueryNode = srcNode.SelectSingleNode(query);

                // Unlike DoesNodeExist, a query that matches nothing is reported as an
                // ArgumentException naming the query parameter, with the query text formatted into
                // the message.
                if (srcQueryNode == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                // InnerText joins the text of all descendants, so for an element holding one child
                // with text a and another with text b the result is ab.
                return (srcQueryNode.InnerText);
            }
            else
            {
                // An empty query reads srcNode itself; passed a document node, this returns the
                // text of the whole document.
                return (srcNode.InnerText);
            }
        }   // End of GetNodeValue

        /** <summary>
          * Helper function to get the value of a node based on the
          * query passed in.  If the doc is still null, return an ArgumentNullException.
          * If the query is still null, we return an ArgumentNullException because we cannot
          * establish where to get the return value (the InnerText of the node).
          * </summary>
          * 
          * <parameter>
          *     doc - XmlDocument that we are using to get our data.  Cannot be null
          *     query - xPath query to point to the data we are looking for. Cannot be null
          * <returns>
          *     InnerText of the srcNode based on the xPath query passed in.
          *</returns> */
        public static String GetNodeValue(XmlDocument doc, String query)
        {
            /** <argument_checking>
             * Verify the correct parameters have been passed in and are not null
             * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_GetNodeValue_Doc);
            }
            // Here an empty query is rejected with ArgumentNullException instead of falling back
            // to the document's own text as the XmlNode overload does.
            if ((query == null) || (query.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_Query, Resources.NullArg_GetNodeValue_Query);
            }

            // The document is the context node, so relative and absolute paths both resolve from
            // the top of the document.
            XmlNode srcQueryNode = doc.SelectSingleNode(query);

            if (srcQueryNode == null)
            {
                throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                    query),
                    Constants.Argument_Query);
            }

            return (srcQueryNode.InnerText);
        }   // End of GetNodeValue

        /** <summary>
         * Sets the node value given a query and the source node.  If the query is null and
         * the srcNode is not, we set the inner text of the node to the value passed in.  If the query
         * is not null, we use the query to get the node where we set the inner text.
         * </summary>
         * 
         * <parameter>
         * srcNode - the XmlNode to associate our query with.
         * query - the xPath query that is used to get the node we are going to set the inner
         * text to.  This parameter can be null, in which we set the inner text of the srcNode.
         * value - the value that we want to set the inner text of the node to.
         * 
         * <exception>
         * ArgumentNullException - The srcNode was not set and is null.
         * ArgumentExpection - The query returned nothing or no node at all.
         * </exception> */
        public static void SetNodeValue(XmlNode srcNode, String query, String value)
        {
            /** <argument_checking>
             * Verify the correct parameters have been passed in and are not null
             * </argument_checks> */
            if (srcNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_SetNodeValue_SrcNode);
            }

            if ((query != null) && (query.Length > 0))
            {
                // The query is resolved relative to srcNode and only its first match is changed;
                // later matches keep their text.
                XmlNode srcNode2 = srcNode.SelectSingleNode(query);

                if (srcNode2 == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                // Setting InnerText on an element replaces all of its children with a single text
                // node, so nested elements under the match are discarded.
                srcNode2.InnerText = value;
            }
            else
            {
                // An empty query writes to srcNode itself, with the same replacement of its
                // children.
                srcNode.InnerText = value;
            }
        }   // End of SetNodeValue

        /** <summary>
          * Sets the node value given a query and a document.  The query cannot be null, otherwise
          * an exception is thrown.
          * </summary>
          * 
          * <parameter>
          * doc - The XmlDocument associated with the query to get the node value from
          * query - Xpath query to get the node that we want to set the inner text for
          * value - Value that we want to set the inner text of the node to.
          * 
          * <exceptions>
          * ArgumentNullException - The doc or the query was null
          * ArgumentException - The query was not able to find the node
          * </exception> */
        public static void SetNodeValue(XmlDocument doc, String query, String value)
        {
            /** <argument_checking>
             * Verify the correct parameters have been passed in and are not null
             * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_SetNodeValue_Doc);
            }

            // An empty query is refused here, so this overload never writes to the document node
            // itself.
            if ((query == null) || (query.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_Query, Resources.NullArg_SetNodeValue_Query);
            }
            
            // Only the first node in document order that matches the query is updated.
            XmlNode srcNode2 = doc.SelectSingleNode(query);
            if (srcNode2 == null)
            {
                throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                    query),
                    Constants.Argument_Query);
            }

            srcNode2.InnerText = value;
        }   // End of SetNodevalue

        /** <summary>
          * Gets the attribute value for a certain node.  If no attribute name is passed in,
          * we will return the only attribute of the node found.  The query is the xpath query
          * that is used to find the node, and is used somewhat similarly to the node value
          * function above.
          * </summary>
          * 
          * <parameter>
          * srcNode - XmlNode that the xPath query will associate with.
          * query - xPath query to get the node that we use to get the attribute value.
          *     Can be null.  if this is null, we use the node for the attribute value.
          * attrName - Name of the attribute to look for.  If this is null, we return the
          *     attribute of the node, provided it has exactly one.
          * 
          * <returns>
          *     The string representation of the attribute value we need.
          *</returns> */
        public static String GetNodeAttribute(XmlNode srcNode, String query, String attrName)
        {
            /** <argument_checks>
             *  Verify the correct parameters have been passed in and are not null
             *  </argument_checks> */
            if (srcNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_GetNodeAttribute_SrcNode);
            }

            // Every path that does not assign attribute ends in an exception, so a missing
            // attribute is never reported as a null result.
            String attribute = null;
            XmlAttributeCollection collAttributes = null;

            // The attribute collection comes from the first node the query matches beneath
            // srcNode, or from srcNode itself when the query is empty.
            if ((query != null) && (query.Length > 0))
            {
                XmlNode srcQueryNode = srcNode.SelectSingleNode(query);
                if (srcQueryNode == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                collAttributes = srcQueryNode.Attributes;
            }
            else
            {
                collAttributes = srcNode.Attributes;
            }

            /** <summary>
             * If the collection of attributes is null, the node cannot have attributes
             * </summary> */
            if (collAttributes == null)
            {
                // Attributes is null for nodes that cannot carry attributes, such as text, comment
                // or document nodes, so a query that lands on one of these fails here.
                throw new ArgumentException(Resources.InvalidArg_NodeWithNoAttr);
            }

            /** <summary>
             * If the attribute name is null, and there is exactly one attribute, pull it.
             * Otherwise, if no attribute name was specified, we throw an error.
             * </summary> */
            if ((attrName != null) && (attrName.Length > 0))
            {
                // The string indexer looks the attribute up by qualified name and returns null
                // when there is none, which becomes an ArgumentException naming attrName.
                XmlAttribute attr = collAttributes[attrName];

                if (attr == null)
                {
                    throw new ArgumentException(
                        String.Format(Resources.InvalidArg_AttributeName_NotFound,
                        attrName),
                        Constants.Argument_AttributeName);
                }

                attribute = attr.Value;
            }
            else if (collAttributes.Count == 1)
            {
                // Without a name, the attribute is taken by position only when there is no doubt
                // which one is meant: an element whose only attribute is id="7" yields 7, while
                // zero or two attributes fall through to the exception below.
                attribute = collAttributes[0].Value;
            }
            else
            {
                throw new ArgumentException(Resources.InvalidArg_AttributeName_Null, Constants.Argument_AttributeName);
            }

            return attribute;
        }   // End of GetNodeAttribute

        /** <summary>
          * Gets the attribute value for a certain node given an xPath query and a 
          * document.  The query cannot be null, otherwise an exception will be thrown.  
          * </summary>
          * 
          * <parameter>
          * doc - XmlDocument that the query refers to.
          * query - The xPath query used to translate to a certain node.  In this function,
          *     it cannot be null. 
          * attrName - Name of the attribute to look for.  If this is null, we return the
          *     attribute of the node, provided it has exactly one.
          * 
          * <returns>
          *     The value of the attribute specified.   
          * </returns> */
        public static String GetNodeAttribute(XmlDocument doc, String query, String attrName)
        {
            /** <argument_checks>
              * Verify the correct parameters have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_GetNodeAttribute_Doc);
            }

            // Unlike the XmlNode overload, the query is required, since the document node itself
            // has no attributes to read.
            if ((query == null) || (query.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_Query, Resources.NullArg_GetNodeAttribute_Query);
            }
            
            XmlNode srcQueryNode = doc.SelectSingleNode(query);
            if (srcQueryNode == null)
            {
                throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                    query),
                    Constants.Argument_Query);
            }

            // From here the logic matches the XmlNode overload: a node without an attribute
            // collection, a named attribute that is missing, or an unnamed lookup on a node
            // without exactly one attribute all throw ArgumentException.
            XmlAttributeCollection collAttributes = srcQueryNode.Attributes;

            /** <summary>
             * If the collection of attributes is null, the node cannot have attributes
             * </summary> */
            if (collAttributes == null)
            {
                throw new ArgumentException(Resources.InvalidArg_NodeWithNoAttr);
            }

            String attribute = null;

            if ((attrName != null) && (attrName.Length > 0))
            {
                XmlAttribute attr = collAttributes[attrName];

                if (attr == null)
                {
                    throw new ArgumentException(
                        String.Format(Resources.InvalidArg_AttributeName_NotFound,
                        attrName),
                        Constants.Argument_AttributeName);
                }

                attribute = attr.Value;
            }
            else if (collAttributes.Count == 1)
            {
                attribute = collAttributes[0].Value;
            }
            else
            {
                throw new ArgumentException(Resources.InvalidArg_AttributeName_Null, Constants.Argument_AttributeName);
            }

            return attribute;
        }   // End of GetNodeAttribute

        /** <summary>
         * This function will return all the attributes of a certain node, 
         * either the current node or from a query.  If the query finds no node,
         * this will cause an argument exception.
         * </summary>
         * 
         * <exception>
         * The srcNode cannot be null.
         * </exception> */
        public static XmlAttributeCollection GetNodeAttributes(XmlNode srcNode, String query)
        {
            /** <argument_checks>
             * Verify the correct parameters have been passed in and are not null
             * </argument_checks> */
            if (srcNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_GetNodeAttributes_SrcNode);
            }

            XmlAttributeCollection xmlAttrCollection = null;

            // The collection comes from the first match of the query under srcNode, or from
            // srcNode itself when the query is empty.
            if ((query != null) && (query.Length > 0))
            {
                XmlNode srcQueryNode = srcNode.SelectSingleNode(query);

                if (srcQueryNode == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                xmlAttrCollection = srcQueryNode.Attributes;
            }
            else
            {
                xmlAttrCollection = srcNode.Attributes;
            }

            // The result is returned as is: null for a node that cannot carry attributes, an empty
            // collection for an element without any, and otherwise the node's own live collection,
            // so changes made through it alter the node.
            return xmlAttrCollection;
        }   // End of GetNodeAttributes

        /** <summary>
          * This function will get the attributes of a certain node given an xPath query
          * and XmlDocument.  The doc and query cannot be null and will throw an exception
          * if they are.
          * </summary>
          * 
          * <parameter>
          * doc - XmlDocument that contains the node which the query will be using to get)
          *     the node
          * query - xPath query that will be used to get the node we need to pull attributes from
          * 
          * <exception>
          * Will throw an ArgumentNullException if the document and query are not passed into the
          * function.
          * </exception>
          * 
          * <returns>
          *     XmlAttributeCollection, a collection of XmlAttributes that are associated with
          *     the node.
          *</returns> */
        public static XmlAttributeCollection GetNodeAttributes(XmlDocument doc, String query)
        {
            /** <argument_checking>
              * Verify the correct parameters have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_GetNodeAttributes_Doc);
            }

            // The query is required here because the document node never has attributes of its
            // own.
            if ((query == null) || (query.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_Query, Resources.NullArg_GetNodeAttributes_Query);
            }
            
            XmlNode srcQueryNode = doc.SelectSingleNode(query);
            if (srcQueryNode == null)
            {
                throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                    query),
                    Constants.Argument_Query);
            }

            // The collection is returned without a null check, so a query that lands on a
            // non-element node such as a text node yields null.
            return srcQueryNode.Attributes;
        }   // End of GetNodeAttributes

        /** <summary>
         * This function sets an attribute to a certain node.  Either the document or the
         * XmlNode can be null, but one must be valid.  The attribute name must be set manually
         * in this case, and cannot be null or empty.  The attr value cannot be null.
         * </summary>
         * 
         * <parameter>
         * doc - xml document that contains the information for the node
         * srcNode - XmlNode to be used with the query (optional)
         * query - XPath query that is used to locate a certain node (optional)
         * attrName - String that contains the attribute name (cannot be null)
         * attrValue - String that contains the value to be set to the attr
         * 
         * <exceptions>
         * ArgumentNullException - Either doc or srcNode (or both) is null, or 
         *     attrName is null
         * ArgumentException - The XPATH query did not resolve to any nodes  
         * InvalidOperationException - Adding a new attribute to an element that
         *     has not been appended to a document
        * </exceptions> */
        public static void SetNodeAttribute(XmlDocument doc, XmlNode srcNode, String query, string attrName, String attrValue)
        {
            /** <argument_checks>
             * Verify the correct parameters have been passed in and are not null
             * </argument_checks> */
            if ((srcNode == null) && (doc == null))
            {
                // At least one of doc and srcNode must be given. srcNode is the query context when
                // present, and doc is needed whenever a new attribute has to be created.
                throw new ArgumentNullException(Constants.Argument_DocAndSrcNode, Resources.NullArg_SetNodeAttribute_DocAndSrcNode);
            }

            if ((attrName == null) || (attrName.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_AttributeName, Resources.NullArg_SetNodeAttribute_AttrName);
            }

            // An empty attrValue is allowed and stores an empty attribute; only null is rejected.
            if (attrValue == null)
            {
                throw new ArgumentNullException(Constants.Argument_AttributeValue, Resources.NullArg_SetNodeAttribute_AttrValue);
            }

            /** <summary>
              * Determine if the nodes to which the attribute will be set come from
              *     either the srcNode or from the XmlDocument and the query. 
              * </summary> */
            if ((query != null) && (query.Length > 0))
            {
                // With a query, every matching node is updated, not only the first, which differs
                // from the single-node setters above.
                XmlNodeList nodeList = null;

                /** <summary>
                    * Get the target nodes using the query, from either the srcNode
                    *     or the XmlDocument
                    *</summary> */
                if (srcNode != null)
                {
                    // When both srcNode and doc are supplied, srcNode is the query context, so
                    // relative paths resolve beneath it.
                    nodeList = srcNode.SelectNodes(query);
                }
                else
                {
                    nodeList = doc.SelectNodes(query);
                }

                /** <summary>
                  * If the nodeList is empty, then we throw an exception.
                  *</summary> */
                if ((nodeList == null) || (nodeList.Count == 0))
                {
                    // An empty match list is treated as an error, so the method never silently
                    // updates zero nodes.
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery, query),
                        Constants.Argument_Query);
                }

                /** <summary>
                  * For each node in the list, set the attribute, (after testing
                  *     for additional arguments).
                  *</summary> */
                foreach (XmlNode node in nodeList)
                {
                    // The query must select elements, because Attributes is null for text or
                    // comment nodes; an existing attribute is updated in place and keeps its
                    // position.
                    XmlAttribute srcAttribute = node.Attributes[attrName];
                    if (srcAttribute != null)
                    {
                        srcAttribute.Value = attrValue;
                    }
                    else
                    {
                        // Creating a new attribute needs doc. A call that passes only srcNode
                        // succeeds when every target already has the attribute, but throws at the
                        // first target that lacks it, and the nodes before it in the list have
                        // already been changed by then.
                        if (doc == null)
                        {
                            throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_SetNodeAttribute_Doc);
                        }

                        // SetNamedItem throws ArgumentException if the attribute's owner document
                        // differs from the node's, so doc must be the document that owns the
                        // matched nodes.
                        XmlAttribute tgtAttribute = doc.CreateAttribute(attrName);
                        tgtAttribute.Value = attrValue;
                        node.Attributes.SetNamedItem(tgtAttribute);
                    }
                }
            }
            else
            {
                /** <argument_checks>
                  * Verify the correct arguments have been passed in and are not null
                  * </argument_checks> */
                if (srcNode == null)
                {
                    // Without a query the attribute is set on srcNode alone, so srcNode is
                    // required here even when doc was given.
                    throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_SetNodeAttribute_SrcNodeNoQuery);
                }

                // An existing attribute is overwritten and the method returns at once, so doc is
                // only used when the attribute is new.
                XmlAttribute attrTest = srcNode.Attributes[attrName];
                if (attrTest != null)
                {
                    attrTest.Value = attrValue;
                    return;
                }
                else
                {
                    if (doc == null)
                    {
                        throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_SetNodeAttribute_Doc);
                    }

                    XmlAttribute attribute = doc.CreateAttribute(attrName);
                    attribute.Value = attrValue;
                    srcNode.Attributes.SetNamedItem(attribute);
                }
            }
        }   // End of SetNodeAttribute

        /** <summary>
         * This function will check if a certain XML Document is empty or not.
         * An XML document is empty when it doesnt have any child nodes.
         * </summary>
         * 
         * <parameter>
         * A XMLDocument object which is to be checked if it is empty.
         * 
         * <exceptions>
         * Throws ArgumentNUllException when the document is null.
         * When the document has child nodes this will return false.
         * </exceptions>
         * 
         * <returns>
         * This function will return a bool.
         * true -> XMLDocument is empty (does not contain any childNodes).
         * false -> XMLDocument is not empty (does contain child nodes).
         * </returns> */
        public static bool IsXmlDocEmpty(XmlDocument doc)
        {
            /** <argument_checks>
              * Verify the correct arguments are being passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_IsXmlDocEmpty_Doc);
            }

            /** <return>
              * Return opposite of HasChildNodes function.
              * </return> */
            return (!doc.HasChildNodes);
        }   // End of IsXmlDocEmpty

        /** <summary>
          * This function is to check if a node exits in the document.  If it exists, it returns
          * true and sets foundNode to the node - otherwise returns false and sets foundNode to null.
          * </summary>
          * 
          * <parameter>
          * doc - the xml doc that we want to check if the node exits in.
          * query - the xPath query that references the node.
          * 
          * <exceptions>
          * ArgumentNullException - doc and query cannot be null, otherwise this exception will
          * be thrown.
          * </exceptions>
          * 
          * <returns>
          * true - if the node exists
          * false - if the node does not exist
          * </returns> */
        public static bool DoesNodeExist(XmlDocument doc, String query, out XmlNode foundNode)
        {
            /** <argument_checks>
              * Verify the correct arguments have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_DoesNodeExist_Doc);
            }

            if ((query == null) || (query.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_Query, Resources.NullArg_DoesNodeExist_Query);
            }

            /** <summary>
              * Get the node and test to see if it exists.
              * </summary> */
            XmlNode testNode = doc.SelectSingleNode(query);

            // A missing node is reported through the false result instead of an exception, so a
            // query can be tested here before calling the getters and setters that throw;
            // foundNode is set to null because an out parameter must be assigned on every path.
            if (testNode == null)
            {
                foundNode = null;
                return false;
            }

            // The found node is the first match in document order, the same node the GetNodeValue
            // and SetNodeValue overloads would act on.
            foundNode = testNode;
            return true;
        }   // End of DoesNodeExist

        /** <summary>
         * This function is to check if a node exits in the source document - which is
         * represented by the srcNode.  If it exists, it return true and sets node to the
         * value of the found node - otherwise returns false, and sets the node to null.
         * </summary>
         * 
         * <parameter>
         * srcNode - represents the source document that we want to check if the node exists in.
         * query - the xPath query that references the node.
         * 
         * <exceptions>
         * ArgumentNullException - srcNode and query cannot be null, otherwise this exception will
         * be thrown.
         * </exceptions>
         * 
         * <returns>
         * true - if the node exists
         * false - if the node does not exist
         * </returns> */
        public static bool DoesNodeExist(XmlNode srcNode, String query, out XmlNode foundNode)
        {
            /** <argument_checks>
             * Verify the correct arguments have been passed in and are not null
             * </argument_checks> */
            if (srcNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_DoesNodeExist_SrcNode);
            }

            if ((query == null) || (query.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_Query, Resources.NullArg_DoesNodeExist_Query);
            }

            /** <summary>
              * Get the node and test to see if it exists.
              * </summary> */
            XmlNode testNode = srcNode.SelectSingleNode(query);

            // This follows the same rules as the document overload, but the query is evaluated
            // relative to srcNode, so a path without a leading slash only searches beneath it.
            if (testNode == null)
            {
                foundNode = null;
                return false;
            }

            foundNode = testNode;
            return true;
        }   // End of DoesNodeExist

        /** <summary>
          * This function is used to create a node in the XML without any parents.
          * Must be appended to another node in order to appear in the XML.
          * </summary>
          * 
          * <parameter>
          * doc - the XMLDocument that creates the node.
          * nodeName - the name of the node that is to be created.
          * </parameter>
          * 
          * <exception>
          * ArgumentNullException(es) - thrown if any of the parameters are missing.
          * </exception>
          * 
          * <returns>
          * Returns an unappended newly formed XML Node.
          * </returns> */
        public static XmlNode CreateUnappendedNode(this XmlDocument doc, String nodeName)
        {
            /** <argument_checks>
              * Verify the correct arguments have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_CreateUnappendedNode_Doc);
            }

            if ((nodeName == null) || (nodeName.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_NodeName, Resources.NullArg_CreateUnappendedNode_NodeName);
            }

            /** <return> Return the newly created node </return> */
            XmlNode newNode = doc.CreateElement(nodeName);

            // The element is owned by doc but has no parent until it is passed to AppendNode or a
            // similar call; CreateElement throws XmlException when nodeName is not a valid XML
            // name.
            return (newNode);
        }   // End of CreateUnappendedNode

        /** <summary>
          * This function will create a node under the parent node specified, or under
          * the node the query finds from the parent node
          * </summary> */
        public static XmlNode CreateNode(XmlDocument doc, XmlNode parentNode, String query, String nodeName)
        {
            /** <argument_checks>
              * Verify the correct arguments have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_CreateNode_Doc);
            }
            // parentNode is both the query context and the default parent; passing the document
            // itself here appends at the document level.
            if (parentNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_ParentNode, Resources.NullArg_CreateNode_ParentNode);
            }
            if ((nodeName == null) || (nodeName.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_NodeName, Resources.NullArg_CreateNode_NodeName);
            }

            /** <summary>
              * Create the new node and append it to the query node if it has a query
              * or to the parent node if the query is null;
              * </summary> */
            XmlElement newNode = doc.CreateElement(nodeName);

            // The element is created before the query runs, so when the query finds nothing the
            // exception is thrown and the tree is left unchanged.
            if ((query != null) && (query.Length > 0))
            {
                // The query is resolved relative to parentNode, and only its first match becomes
                // the parent.
                XmlNode getParentNode = parentNode.SelectSingleNode(query);
                if (getParentNode == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }
                
                // The new element is owned by doc, so AppendChild throws ArgumentException if the
                // found parent belongs to another document.
                getParentNode.AppendChild(newNode);
            }
            else
            {
                parentNode.AppendChild(newNode);
            }

            /** <return> Return the newly created node </return> */
            return (newNode);
        }   // End of CreateNode

        /** <summary>
          * This function will create a node under the node the query finds, or under
          * the document if the query is null
          * </summary> */
        public static XmlNode CreateNode(XmlDocument doc, String query, String nodeName)
        {
            /** <argument_checks>
              * Verify the correct arguments have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_CreateNode_Doc);
            }

            // Here the query is optional; without one the new element goes to the document level.
            if ((nodeName == null) || (nodeName.Length == 0))
            {
                throw new ArgumentNullException(Constants.Argument_NodeName, Resources.NullArg_CreateNode_NodeName);
            }

            /** <summary>
              * Create the new node and append it to the query node if it has a query
              * or to the document if the query is null;
              * </summary> */
            XmlElement newNode = doc.CreateElement(nodeName);

            if ((query != null) && (query.Length > 0))
            {
                // The query is evaluated from the document node, so both absolute and relative
                // paths start at the top.
                XmlNode getParentNode = doc.SelectSingleNode(query);
                if (getParentNode == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                getParentNode.AppendChild(newNode);
            }
            else
            {
                // Appending straight to the document makes the new element the root, which
                // XmlDocument only accepts while no document element exists; on a document that
                // already has a root this throws InvalidOperationException.
                doc.AppendChild(newNode);
            }

            /** <return> Return the newly created node </return> */
            return (newNode);
        }   // End of CreateNode

        /** <summary>
          * This function will remove all nodes (and associated children) that match the
          * query in the document.
          * </summary> */
        public static void RemoveNode(XmlDocument doc, String query)
        {
            /** <argument_checks>
              * Verify the correct arguments are being pass in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_RemoveNode_Doc);
            }

            /** <summary>
              * Remove all nodes in the query, otherwise remove only the root node.
              * </summary> */
            if ((query != null) && (query.Length > 0))
            {
                // The matches are copied into an array before any removal, so the loop works from
                // a fixed set of nodes instead of walking the query result while the tree changes.
                XmlNodeList nodeList = doc.SelectNodes(query);
                XmlNode[] nodes = new XmlNode[nodeList.Count];
                for (int i = 0; i < nodes.Length; i++)
                {
                    nodes[i] = nodeList[i];
                }

                foreach (XmlNode node in nodes)
                {
                    // Each match must have a parent, so the query must not select attributes or
                    // the document node; if one match lies inside another, it is removed from its
                    // own parent within the subtree that was already detached.
                    XmlNode parentNode = node.ParentNode;
                    parentNode.RemoveChild(node);
                }
            }
            else
            {
                // With no query only the root element is removed, and any declaration, processing
                // instructions or comments stay; the document must have a root element.
                doc.RemoveChild(doc.DocumentElement);
            }
        }   // End of RemoveNode

        /** <summary>
          * This function will remove the source node (and associated children) from its
          * parent and return the removed node.
          * </summary> */
        public static XmlNode RemoveNode(XmlNode srcNode)
        {
            /** <argument_checks>
              * Verify the correct arguments are being pass in and are not null
              * </argument_checks> */
            if (srcNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_SrcNode, Resources.NullArg_RemoveNode_SrcNode);
            }

            // srcNode must be attached, since its ParentNode is used directly; the returned node
            // is detached but still owned by its document, so it can be appended elsewhere in that
            // document.
            return (srcNode.ParentNode.RemoveChild(srcNode));
        }   // End of RemoveNode

        /** <summary>
          * This function will get the node via the query and remove all of the child nodes.
          * If the node is not found, throw an ArgumentException.
          * </summary> */
        public static void RemoveAllNodesUnder(XmlDocument doc, String query)
        {
            /** <argument_checks>
              * Verify the correct arguments have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_RemoveAllNodeUnder_Doc);
            }

            /** <summary>
              * If the query is not null, get the node at the query, otherwise use the document element.
              * Either case we continually remove the child nodes until there are none left.
              * If the node is still null, throw an error.
              * </summary> */
            if ((query != null) && (query.Length > 0))
            {
                // Only the first match is emptied; the node itself and its attributes remain,
                // because attributes are not children and FirstChild never returns them.
                XmlNode node = doc.SelectSingleNode(query);

                if (node == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                // Removing FirstChild until none is left avoids walking ChildNodes while it
                // shrinks; an element with children a, b and c takes three passes and ends with
                // none.
                while (node.FirstChild != null)
                {
                    node.RemoveChild(node.FirstChild);
                }
            }
            else
            {
                // Without a query the root element is emptied instead, and the root itself stays
                // in place.
                XmlElement node = doc.DocumentElement;

                if (node == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                while (node.FirstChild != null)
                {
                    node.RemoveChild(node.FirstChild);
                }
            }
        }   // End of RemoveAllNodesUnder

        /** <summary>
         * This function appends an XmlNode to the end of the parent node.  If the query
         * is null, we just append to the end of the parent node.
         * </summary> 
         * 
         * <parameter>
         * doc - the XmlDocument that contains nodes that are being appended.
         * parentNode - the node to which the newNode is appended to
         * query - an xPath query that helps look for the parent node to be added. If the
         *  xpath query is null, we just append to the end of the parent node
         * newNode - node that is to be added.
         * 
         * <exceptions>
         * ArgumentNullException - Thrown when doc, parentNode, or newNode is null in the Input Params
         * ArgumentException - Thrown when the query is not able to get the node to append to the
         * xml.
         * </exceptions>
         * 
         * <returns>
         * None  
         * </returns> */
        public static void AppendNode(XmlDocument doc, XmlNode parentNode, String query, XmlNode newNode)
        {
            /** <argument_checks>
              * Verify the correct arguments have been passed in and are not null
              * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_AppendNode_Doc);
            }

            if (parentNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_ParentNode, Resources.NullArg_AppendNode_ParentNode);
            }

            if (newNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_NewNode, Resources.NullArg_AppendNode_NewNode);
            }

            /** <summary>
             * Determine if there is a valid xPath query to get the parent node.  If so, get
             * that parent node and append to the end of that node.  Otherwise just append to the
             * end of the given parent node.
             * </summary> */
            if ((query != null) && (query.Length > 0))
            {
                // The query is resolved relative to parentNode, and the first match receives
                // newNode; if newNode already sits elsewhere in the tree it is moved, not copied,
                // because AppendChild first detaches it from its current parent.
                XmlNode getParentNode = parentNode.SelectSingleNode(query);

                if (getParentNode == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                // newNode must share the owner document of its new parent; a node from another
                // document has to be brought in with ImportNode, as CopyNode does.
                getParentNode.AppendChild(newNode);
            }
            else
            {
                parentNode.AppendChild(newNode);
            }
        }   // End of AppendNode

        /** <summary>
          * This function appends an XmlNode to the end of the parent node.  If the query
          * is null, we just append to the end of the document.
          * </summary> 
          * 
          * <parameter>
          * doc - the XmlDocument that contains nodes that are being appended.
          * query - an xPath query that helps look for the parent node to be added. If the
          *  xpath query is null, we just append to the end of the xml
          * newNode - node that is to be added.
          * 
          * <exceptions>
          * ArgumentNullException - Thrown when doc or newNode is null in the Input Params
          * ArgumentException - Thrown when the query is not able to get the node to append to the
          * xml.
          * </exceptions>
          * 
          * <returns>
          * None  
          * </returns> */
        public static void AppendNode(this XmlDocument doc, String query, XmlNode newNode)
        {
            /** <argument_checks>
             * Verify the correct arguments have been passed in.  Verify that the doc and
             * newNode parameters are not null.
             * </argument_checks> */
            if (doc == null)
            {
                throw new ArgumentNullException(Constants.Argument_Doc, Resources.NullArg_AppendNode_Doc);
            }
            if (newNode == null)
            {
                throw new ArgumentNullException(Constants.Argument_NewNode, Resources.NullArg_AppendNode_NewNode);
            }
            
            /** <summary>
             * Determine if there is a valid xPath query to get the parent node.  If so, get
             * that parent node and append to the end of that node.  Otherwise just append to the
             * end of the document.
             * </summary> */
            if ((query != null) && (query.Length > 0))
            {
                // With no parentNode in this overload, the document is both the query context and
                // the default parent, and only the first match receives newNode.
                XmlNode getParentNode = doc.SelectSingleNode(query);

                if (getParentNode == null)
                {
                    throw new ArgumentException(String.Format(Resources.InvalidArg_NoNodeFromQuery,
                        query),
                        Constants.Argument_Query);
                }

                getParentNode.AppendChild(newNode);
            }
            else
            {
                // Without a query newNode becomes a direct child of the document, which for an
                // element is only allowed while the document has no root yet.
                doc.AppendChild(newNode);
            }
        }   // End of AppendNode
    }   // End of XmlHelper
}
