using System;
using System.CodeDom;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace Obrotro.CMI.PSE.Core.CommonUI.Controls.Designer
{
	/// <summary>
	/// StringDictionarySerializer, custom serializer that enables us to properly serialize the the custom
	/// StringDictionary class and properly design it at design-time in the IDE
	/// </summary>
	public class StringDictionarySerializer : CodeDomSerializer
	{
		/// <summary>
		/// Serialize, call this function to Serialize an object.  It takes in
		/// a manager object and an object to serialize.  All calls and serializationds
		/// are done through this function.  It is the main interface to the CodeDom serialization model.
		/// 
		/// The idea is to enable serialization and deserialization at design-time.
		/// When the 'Serialize' function is called and the isComplete value is true
		/// it will return a codeObject. This codeObject contains all the code needed to
		/// create the value object at design-time.   isComplete is based on the Cached version
		/// of the CodeObject, so even if you exit the designer and come back the designer will know.
		/// To manually set iscomplete to false you must attach a CodeObject to the persistence system
		/// through the 'SetExpression' method of the serialization manager.
		/// </summary>
		/// <param name="manager">IDesignerSerializationManager, the serialization manager</param>
		/// <param name="value">object, the object to be Serialized</param>
		/// <returns>object, an CodeObject containing all the statements and expressions</returns>
		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			/*
             * Checks to make sure the value and manager are not null, throws appropriate exceptions.
             */
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
            /*
             * Create the proper code objects that will represent the actual code to be
             * serialized and run at design-time.  
             *
             * In this function, we create a code object that contains three elements
             * 1) A field declaration expression of '<Instance>'.  This creates the member
             *      field in the design-time code that contains the actual StringDictionary
             * 2) Second the actual instance of StringDictionary.  <Instance> = new StringDictionary();
             * 3) Lastly, we iterate through the collection of values in the StringDictionary
             *      and create an expression based on each member.
             *          For example:  <StringDictionary>["ValueType"] = "Our string goes here to match the key"
             *      This is repeated until all the items in the dictionary are created.
             *  
             *  Once all this is done, we return a CodeObject filled with the code expressions and statements
             *  that we just made.
             */
			bool isexpression;
			// Any value other than a StringDictionary makes this cast throw InvalidCastException.
			StringDictionary dictionary = (StringDictionary) value;

			// Start creating the expression for the member, we need it's via the Serialize
			// method so we have a name to work with when creating new expressions
			string name = this.GetUniqueName(manager, value);
			// One unique name serves as the field name, the banner comment and the assignment
			// target, so all three stay in step.
			CodeMemberField field = new CodeMemberField(typeof(StringDictionary), name);
			field.Attributes = MemberAttributes.Private;

			// Here we add it to the main class.  If this fails, nothing happens since we can still
			// run on the code.  It's just that the code won't be able to be displayed in the RAD.
			CodeTypeDeclaration typeDecl = manager.Context[typeof(CodeTypeDeclaration)] as CodeTypeDeclaration;
			try 
			{
				typeDecl.Members.Add(field);
			} 
			catch (NullReferenceException){}

			// Here we create a code statment collection and begin adding statements to it.
			CodeStatementCollection statements = new CodeStatementCollection();
			// These three comment statements form a banner, with the field name between two blank
			// comment lines.
			statements.Add(new CodeCommentStatement(" "));
			statements.Add(new CodeCommentStatement(name));
			statements.Add(new CodeCommentStatement(" "));
			// targetExpr is both the left side of the creation assignment and the base of every
			// indexer assignment below.
			CodeExpression targetExpr = SerializeToExpression(manager, value);

			// this returns the actual instance creation code, the new class etc.
			CodeExpression rightHandSide = this.SerializeCreationExpression(manager, value, out isexpression);
			// The creation assignment must come before any indexer assignment, because Deserialize
			// treats the first assignment as creating the instance.
			statements.Add(new CodeAssignStatement(targetExpr, rightHandSide));
			string valueName;
			// go through each StringDictionary item, and create code that will create
			// its location in the dictionary
			foreach (StringDictionaryItem si in dictionary.Strings)
			{
				// An item with a null key is emitted under its position, e.g. index 2 becomes
				// ["2"]; the invariant culture keeps the digits the same under any locale.
				valueName = (si.Key == null)?dictionary.Strings.IndexOf(si).ToString(CultureInfo.InvariantCulture):si.Key;
				ExpressionContext expContext = new ExpressionContext(new CodePrimitiveExpression(si.Value), typeof (string), si);

				// A name is only given when the item has none, so a name set earlier is kept.
				if (manager.GetName(si) == null)
				{
					manager.SetName(si, valueName);
				}

				// The pushed context tells the resource serializer what value it is writing. Push
				// and Pop must stay paired so the caller's context stack is left as it was.
				manager.Context.Push(expContext);
				CodeExpression valueExpr = this.SerializeToResourceExpression(manager, si.Value);
				manager.Context.Pop();
                
				// we need to go through our previous expression, and since
				// this expression is an IndexExpression that we create
				// the parent ( first ) expression will be the serialized
				// target expression, which is an expression for the property being
				// serialized (our StringDictionary property in this case, that we have)
				CodeArrayIndexerExpression indexCode = new CodeArrayIndexerExpression(targetExpr, new CodeExpression[] {new CodePrimitiveExpression(valueName)});
				// Each item becomes a statement of the form target["key"] = value.
				CodeAssignStatement assignment = new CodeAssignStatement(indexCode, valueExpr);
				statements.Add(assignment);
				
			} // end foreach

			return statements;
		} // end serialize

		/// <summary>
		/// Deserialize, call this function to perform deserialization of a 
		/// code-object
		/// </summary>
		/// <param name="manager">IDesignerSerializationManager, the serialization manager</param>
		/// <param name="codeObject">object, the object to be deserialized</param>
		/// <returns>object, an instance of StringDictionary</returns>
		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			/*
             * Check for null values... throw exceptions
             */
			if (manager == null) 
			{
				throw new ArgumentNullException("manager");
			}
			if (codeObject == null) 
			{
				throw new ArgumentNullException("codeObject");
			}

			// Our code object is a collection of statements
			CodeStatementCollection code = (CodeStatementCollection) codeObject;
			if (code == null) 
			{
				return base.Deserialize(manager, codeObject);
			}

			string tmpKey;
            
			// Our dictionary was a private class member, therefore when we
			// call the DeserializeStatementToInstance function it will look in 
			// the persistance table for the code object created in the serialize phase.
			StringDictionary dictionary = null;
            
			// The first assignment yields the instance, and every later one is read as a
			// single-key indexer write onto it.
			foreach(CodeStatement codeStatement in code) 
			{
				CodeAssignStatement statement = codeStatement as CodeAssignStatement;
				if(statement == null) 
				{
					continue;
				}
				if(dictionary == null) 
				{
					dictionary = (StringDictionary)DeserializeStatementToInstance(manager, statement);
				} else 
				{
					
					CodeArrayIndexerExpression aiexpr = statement.Left as CodeArrayIndexerExpression;
					tmpKey =  ((CodePrimitiveExpression)aiexpr.Indices[0]).Value.ToString();
					// The value comes back through ToString, so whatever the expression
					// deserializes to is stored as text.
					object itemValue = DeserializeExpression(manager, null, statement.Right);
					dictionary[tmpKey] = (itemValue == null) ? null : itemValue.ToString();
				}
			}

			// A collection with no assignments returns null.
			return dictionary;
		}// end deserialize

	}// end class
}// end namespace
