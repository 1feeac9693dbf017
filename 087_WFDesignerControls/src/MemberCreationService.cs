/*
 * Turns designer requests for new members into C# text appended to the workflow class. Every
 * Create method builds a CodeDom member and passes it to AppendMember, which renders it and hands
 * the text to loader.UserInterfaceService. Removing and showing code also go through that service.
 * When the service is null, every create, remove and show call quietly does nothing. Renaming the
 * class, changing its base type, and updating or removing events throw NotSupportedException.
 * Updating a property removes it and then creates it again.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.IO;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace WFDesignerControls
{
    /// <summary>
    /// Writes the members that the designer asks for into the workflow's code beside: C# text is
    /// generated with CodeDom and handed to the studio's user interface service, which appends it
    /// to the workflow class. Properties are dependency properties: a field "NameProperty"
    /// registered with a PropertyMetadata default, and the property reading and writing it.
    /// </summary>
    public class MemberCreationService : IMemberCreationService
    {
        /// <summary>
        /// The only state kept. Its UserInterfaceService is read again on every call, not cached.
        /// </summary>
        private WorkflowLoader loader;

        public MemberCreationService(IServiceProvider serviceProvider, WorkflowLoader loader)
        {
            this.loader = loader;
        }

        public void CreateField(string className, string fieldName, Type fieldType, Type[] genericParameterTypes, MemberAttributes attributes, CodeSnippetExpression initializationExpression, bool overwriteExisting)
        {
            CodeTypeReference type = new CodeTypeReference(fieldType);
            if (genericParameterTypes != null)
            {
                // Each entry becomes a type argument of the field type, in order; null adds none.
                foreach (Type genericParameterType in genericParameterTypes)
                {
                    type.TypeArguments.Add(new CodeTypeReference(genericParameterType));
                }
            }
            CodeMemberField field = new CodeMemberField(type, fieldName);
            field.Attributes = attributes;
            field.InitExpression = initializationExpression;
            AppendMember(field);
        }

        public void CreateProperty(string className, string propertyName, Type propertyType, AttributeInfo[] attributes, bool emitDependencyProperty, bool isMetaProperty, bool isAttached, Type ownerType, bool isReadOnly)
        {
            // Forwards with a null default, so the registration gets no PropertyMetadata. The
            // member is generated as a dependency property whichever flags are passed.
            CreateProperty(className, propertyName, propertyType, attributes, ownerType, null);
        }

        /// <summary>
        /// Appends a dependency property. defaultValue is C# source for the PropertyMetadata
        /// default (e.g. "\"abc\"" or "System.Int32.Parse(\"5\")"); null or empty registers none.
        /// Example: "Amount" of Int32 on "Root.Flow1" gives the field AmountProperty =
        /// DependencyProperty.Register("Amount", typeof(int), typeof(Root.Flow1), new PropertyMetadata(...)).
        /// </summary>
        public void CreateProperty(string className, string propertyName, Type propertyType, AttributeInfo[] attributes, Type ownerType, string defaultValue)
        {
            string fieldName = propertyName + "Property";
            CodeTypeReference dependencyPropertyType = new CodeTypeReference(typeof(DependencyProperty));
            // Qualifies the field in the generated getter and setter, for example
            // Root.Flow1.AmountProperty.
            CodeTypeReferenceExpression owner = new CodeTypeReferenceExpression(className);

            CodeMethodInvokeExpression register = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(dependencyPropertyType), "Register",
                new CodePrimitiveExpression(propertyName),
                new CodeTypeOfExpression(propertyType),
                new CodeTypeOfExpression(className));
            // Without a default, Register is emitted with only the name, property type and owner
            // type.
            if (!String.IsNullOrEmpty(defaultValue))
            {
                register.Parameters.Add(new CodeObjectCreateExpression(typeof(PropertyMetadata), new CodeSnippetExpression(defaultValue)));
            }
            CodeMemberField field = new CodeMemberField(dependencyPropertyType, fieldName);
            field.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            field.InitExpression = register;

            CodeMemberProperty property = new CodeMemberProperty();
            property.Name = propertyName;
            property.Type = new CodeTypeReference(propertyType);
            // Public plus Final generates an ordinary non-virtual public property.
            property.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            if (attributes != null)
            {
                foreach (AttributeInfo attribute in attributes)
                {
                    CodeAttributeDeclaration declaration = new CodeAttributeDeclaration(new CodeTypeReference(attribute.AttributeType));
                    foreach (object argument in attribute.ArgumentValues)
                    {
                        // Arguments that are already CodeExpressions are used as they are. Any
                        // other value is wrapped as a literal, so a string "Data" becomes the
                        // literal "Data". Values that are not primitives or strings must therefore
                        // already be CodeExpressions.
                        CodeExpression expression = argument as CodeExpression;
                        declaration.Arguments.Add(new CodeAttributeArgument(expression != null ? expression : new CodePrimitiveExpression(argument)));
                    }
                    property.CustomAttributes.Add(declaration);
                }
            }
            CodeFieldReferenceExpression fieldReference = new CodeFieldReferenceExpression(owner, fieldName);
            // For Amount of Int32, the getter returns
            // ((int)(base.GetValue(Root.Flow1.AmountProperty))), and the setter passes value to
            // base.SetValue with the same field.
            property.GetStatements.Add(new CodeMethodReturnStatement(new CodeCastExpression(property.Type,
                new CodeMethodInvokeExpression(new CodeBaseReferenceExpression(), "GetValue", fieldReference))));
            property.SetStatements.Add(new CodeMethodInvokeExpression(new CodeBaseReferenceExpression(), "SetValue", fieldReference, new CodePropertySetValueReferenceExpression()));

            // The field is appended first, in its own AppendCode call, so its text comes before
            // the property that refers to it.
            AppendMember(field);
            AppendMember(property);
        }

        public void CreateEvent(string className, string eventName, Type eventType, AttributeInfo[] attributes, bool emitDependencyProperty)
        {
            // Generates a plain public event, for example public event System.EventHandler Done;.
            CodeMemberEvent memberEvent = new CodeMemberEvent();
            memberEvent.Name = eventName;
            memberEvent.Type = new CodeTypeReference(eventType);
            memberEvent.Attributes = MemberAttributes.Public;
            AppendMember(memberEvent);
        }

        public void UpdateTypeName(string oldClassName, string newClassName)
        {
            // The workflow class is named by its project (XOML x:Class and code beside together).
            throw new NotSupportedException("The workflow class is named by its project and cannot be renamed here.");
        }

        public void UpdateBaseType(string className, Type baseType)
        {
            throw new NotSupportedException("The base type of the workflow class is set in its code beside.");
        }

        public void UpdateProperty(string className, string oldPropertyName, Type oldPropertyType, string newPropertyName, Type newPropertyType, AttributeInfo[] attributes, bool emitDependencyProperty, bool isMetaProperty)
        {
            // Both steps skip when there is no user interface service. The recreated property
            // carries no default value, so any earlier PropertyMetadata default is not kept.
            RemoveProperty(className, oldPropertyName, oldPropertyType);
            CreateProperty(className, newPropertyName, newPropertyType, attributes, emitDependencyProperty, isMetaProperty, false, null, false);
        }

        public void UpdateEvent(string className, string oldEventName, Type oldEventType, string newEventName, Type newEventType, AttributeInfo[] attributes, bool emitDependencyProperty, bool isMetaProperty)
        {
            throw new NotSupportedException("Events of the workflow class are changed in its code beside.");
        }

        /// <summary>
        /// Removes the property and its "NameProperty" field through the studio.
        /// </summary>
        public void RemoveProperty(string className, string propertyName, Type propertyType)
        {
            // With no user interface service attached, nothing is removed and no error is raised.
            if (loader.UserInterfaceService != null)
            {
                loader.UserInterfaceService.RemoveProperty(propertyName);
            }
        }

        public void RemoveEvent(string className, string eventName, Type eventType)
        {
            throw new NotSupportedException("Events of the workflow class are removed in its code beside.");
        }

        public void ShowCode(Activity activity, string methodName, Type delegateType)
        {
            if (loader.UserInterfaceService != null)
            {
                loader.UserInterfaceService.ShowCode(activity, methodName);
            }
        }

        public void ShowCode()
        {
            if (loader.UserInterfaceService != null)
            {
                loader.UserInterfaceService.ShowCode();
            }
        }

        private void AppendMember(CodeTypeMember member)
        {
            // The member is rendered only when there is somewhere to send it.
            if (loader.UserInterfaceService == null)
            {
                return;
            }
            // A C# provider is created for each member. "C" bracing style puts every brace on its
            // own line in the generated text.
            CodeDomProvider provider = CodeDomProvider.CreateProvider("cs");
            StringWriter writer = new StringWriter();
            CodeGeneratorOptions options = new CodeGeneratorOptions();
            options.BracingStyle = "C";
            provider.GenerateCodeFromMember(member, writer, options);
            loader.UserInterfaceService.AppendCode(writer.ToString(), false);
        }
    }
}
