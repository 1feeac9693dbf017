using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using WFDesignerControls;
using Obrotro.WorkflowStudio.Common;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using Obrotro.WorkflowStudio.Helpers;


namespace WFDesignerControls
{
    /// <summary>
    /// This class is used to generate the handlers associated with activity event desigend in using the custom property grid
    /// </summary>
    public class EventBindingService : IEventBindingService
    {
        WorkflowLoader loader;
        IServiceProvider serviceProvider;

        /// <summary>
        /// Parameterized ctor
        /// </summary>
        /// <param name="provider">service provider</param>
        /// <param name="loader">Workflow Loader instance</param>
        public EventBindingService(IServiceProvider provider, WorkflowLoader loader)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            this.loader = loader;
            serviceProvider = provider;
        }

        /// <summary>
        /// This method is used to generate a unique method name for thespecified component, and event
        /// </summary>
        /// <param name="component">Component</param>
        /// <param name="e">Event descriptor</param>
        /// <returns></returns>
        public string CreateUniqueMethodName(IComponent component, EventDescriptor e)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            // Activity and event display name form the base, e.g. "codeActivity1" and
            // "ExecuteCode" give "codeActivity1_ExecuteCode", then "codeActivity1_ExecuteCode1",
            // "codeActivity1_ExecuteCode2" and so on while the name is rejected.
            Activity activity = component as Activity;
            string baseName = activity.Name + "_" + e.DisplayName;
            string name = baseName;
            bool valid = false;
            int i = 0;
            // The loop ends at the first name ValidateIdentifier accepts without throwing; with no
            // identifier service the base name is taken as is.
            while (!valid)
            {
                try
                {
                    IIdentifierCreationService svc = serviceProvider.GetService(typeof(IIdentifierCreationService)) as IIdentifierCreationService;
                    if (svc != null)
                    {
                        svc.ValidateIdentifier(activity, name);
                    }
                    valid = true;
                }
                catch
                {
                    // An exception from validation counts as a rejected name and moves on to the
                    // next numeric suffix, unless the name is not a valid identifier at all.
                    if (!CodeGenerator.IsValidLanguageIndependentIdentifier(baseName))
                        throw;
                    i++;
                    name = baseName + i.ToString();
                }
            }

            return name;
        }

        /// <summary>
        /// This method returns possible method names that could be associated with the specified event
        /// </summary>
        /// <param name="e"> Event descriptor</param>
        /// <returns></returns>
        public ICollection GetCompatibleMethods(EventDescriptor e)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            List<string> methodNames = new List<string>();
            IDesignerHost host = serviceProvider.GetService(typeof(IDesignerHost)) as IDesignerHost;

            // Without a designer host or root component there is no code-behind to search, so an
            // empty list is returned.
            if (host == null || host.RootComponent == null)
            {
                return methodNames;
            }

            IComponent component = host.RootComponent;

            // If the event cannot be found by name on the component type, eventParams stays null
            // and the list is returned empty.
            EventInfo eventInfo = e.ComponentType.GetEvent(e.Name);

            ParameterInfo[] eventParams = null;

            if (eventInfo != null)
            {
                // The handler delegate's Invoke method carries the signature a compatible method
                // must follow.
                MethodInfo eventHandlerInvokeMethodInfo = eventInfo.EventHandlerType.GetMethod("Invoke");
                if (eventHandlerInvokeMethodInfo != null)
                    eventParams = eventHandlerInvokeMethodInfo.GetParameters();
            }
            if (eventParams != null)
            {
                Type componentClassType = component.GetType();

                CustomTypeProvider provider = (CustomTypeProvider)serviceProvider.GetService(typeof(ITypeProvider));

                Type type = provider.GetType(loader.BaseComponentClassName);
                // DeclaredOnly limits the search to methods written on the code-behind class
                // itself, public or not; inherited and static methods are not offered.
                MethodInfo[] methods = type.GetMethods(BindingFlags.DeclaredOnly| BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                foreach (MethodInfo methodInfo in methods)
                {
                    ParameterInfo[] parameters = methodInfo.GetParameters();

                    // This count check must come first, because IsCandidateMethod indexes both
                    // arrays by the event's parameter count.
                    if (parameters.Length != eventParams.Length)
                        continue;

                    if (IsCandidateMethod(eventParams, parameters))
                    {
                        methodNames.Add(methodInfo.Name);
                    }
                }
            }

            return methodNames;
        }

        /// <summary>
        /// Returns the event for the specified property
        /// </summary>
        /// <param name="property">Property descriptor</param>
        /// <returns></returns>
        public EventDescriptor GetEvent(PropertyDescriptor property)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            EventDescriptor e = null;

            if (property is EventPropertyDescriptor)
            {
                e = ((EventPropertyDescriptor)property).EventDescriptor;
            }

            return e;
        }

        /// <summary>
        /// Returns the property corresponding to the event in the collection
        /// </summary>
        /// <param name="events">Event desccriptor collection</param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetEventProperties(EventDescriptorCollection events)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
            foreach (EventDescriptor e in events)
            {
                descriptors.Add(new EventPropertyDescriptor(e, this, serviceProvider));
            }
            // The collection is created read-only.
            PropertyDescriptorCollection propertyDescriptorCollection = new PropertyDescriptorCollection(descriptors.ToArray(), true);

            return propertyDescriptorCollection;
        }

        /// <summary>
        /// Returns the property corresponding to the event
        /// </summary>
        /// <param name="e">Event descriptor</param>
        /// <returns></returns>
        public PropertyDescriptor GetEventProperty(EventDescriptor e)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            return new EventPropertyDescriptor(e, this, serviceProvider);
        }

        /// <summary>
        /// This method is used to show the code view
        /// </summary>
        /// <returns></returns>
        public bool ShowCode()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            IUserInterfaceService userService = (IUserInterfaceService)serviceProvider.GetService(typeof(IUserInterfaceService));
            if (userService != null)
            {
                userService.ShowCode();
            }
            return false;
        }

        /// <summary>
        /// This method is used to show the code view
        /// </summary>
        /// <param name="lineNumber"></param>
        /// <returns></returns>
        public bool ShowCode(int lineNumber)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            IUserInterfaceService userService = (IUserInterfaceService)serviceProvider.GetService(typeof(IUserInterfaceService));
            if (userService != null)
            {
                userService.ShowCode();
            }
            return false;
        }

        /// <summary>
        /// This method is used to show the code view
        /// </summary>
        /// <param name="component">Component</param>
        /// <param name="e">Event descriptor</param>
        /// <returns></returns>
        public bool ShowCode(IComponent component, EventDescriptor e)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            IUserInterfaceService userService = (IUserInterfaceService)serviceProvider.GetService(typeof(IUserInterfaceService));
            if (userService != null)
            {
                userService.ShowCode(component, e.Name);
            }
            return false;
        }

        /// <summary>
        /// This method is used to add the handler in the code behind
        /// </summary>
        /// <param name="component">Component</param>
        /// <param name="e">Event descriptor</param>
        /// <param name="methodName">Method name</param>
        public void UseMethod(IComponent component, EventDescriptor e, string methodName)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            // A null or empty method name adds nothing.
            if (!String.IsNullOrEmpty(methodName))
            {
                Generate(component, e, methodName, true);
            }
        }

        /// <summary>
        /// This method is used to remove the handler from the code behind
        /// </summary>
        /// <param name="component">Component</param>
        /// <param name="e">Event descriptor</param>
        /// <param name="methodName">Method name</param>
        public void FreeMethod(IComponent component, EventDescriptor e, string methodName)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            if (!String.IsNullOrEmpty(methodName))
            {
                Generate(component, e, methodName, false);
            }
        }

        private static bool IsCandidateMethod(ParameterInfo[] eventParameters, ParameterInfo[] parameters)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            bool result = true;
            // Each method parameter type must be the event's type or a base of it, e.g. a method
            // taking EventArgs accepts an event whose arguments derive from EventArgs. Return types
            // are not compared, and with zero parameters every method passes.
            for (int i = 0; i < eventParameters.Length; i++)
            {
                if (!parameters[i].ParameterType.IsAssignableFrom(eventParameters[i].ParameterType))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        private void Generate(IComponent component, EventDescriptor e, string methodName, bool addMethod)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);

            // Property grid selections arrive wrapped, so the wrapped component is used for the
            // modifier lookup and the class search.
            if (component is PropertyGridObjectWrapper)
            {
                PropertyGridObjectWrapper wrapper = (PropertyGridObjectWrapper)component;

                component = wrapper.SelectedObject as IComponent;
            }

            Type type = e.EventType;
            // The stub copies the delegate's Invoke signature: same parameter names, types and
            // return type.
            MethodInfo invokeMethod = type.GetMethod("Invoke");

            Type returnType = invokeMethod.ReturnType;
            // Stubs are private unless the component exposes a DefaultEventModifiers property
            // typed as MemberAttributes.
            MemberAttributes attr=MemberAttributes.Private;
            PropertyDescriptor prop = TypeDescriptor.GetProperties(component)["DefaultEventModifiers"];

            if (prop != null && prop.PropertyType == typeof(MemberAttributes))
            {
                attr = (MemberAttributes)prop.GetValue(component);
            }

            CodeParameterDeclarationExpressionCollection codeParams = new CodeParameterDeclarationExpressionCollection();

            foreach (ParameterInfo info in invokeMethod.GetParameters())
            {
                CodeParameterDeclarationExpression codeParam = new CodeParameterDeclarationExpression();
                codeParam.Name = info.Name;
                codeParam.Type = new CodeTypeReference(info.ParameterType);
                codeParams.Add(codeParam);
            }

            CodeMemberMethod method = new CodeMemberMethod();
            method.Name = methodName;
            method.Parameters.AddRange(codeParams);
            method.ReturnType = new CodeTypeReference(returnType);
            method.Attributes = attr;

            if (addMethod)
            {
                //Generate the text of the method and then call the user interface service to add the method
                CodeDomProvider provider = CodeDomProvider.CreateProvider("cs");
                StringWriter writer = new StringWriter();
                CodeGeneratorOptions options = new CodeGeneratorOptions();
                // "C" bracing places each brace on a line of its own.
                options.BracingStyle = "C";
                provider.GenerateCodeFromMember(method, writer, options);                
                String sourceCode = writer.ToString();
                IUserInterfaceService userService = (IUserInterfaceService)serviceProvider.GetService(typeof(IUserInterfaceService));
                if (userService != null)
                {
                    userService.AppendCode(sourceCode, true);
                }                         

            }
            else
            {
                string classTypeName;
                ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ClassDeclaration classDeclaration;
                
                Helpers.GetClassDeclaration(loader, component, out classTypeName, out classDeclaration);
                bool matches = false;
                //Search for and find routine to be deleted and then call the method
                MethodDeclaration methodFound = null;
                foreach (AstNode node in classDeclaration.Members)
                {
                    if (node is MethodDeclaration)
                    {
                        MethodDeclaration methodDeclaration = (MethodDeclaration)node;
                       // A method is a candidate only if name, return type and parameter count all
                       // agree; types are compared against reflection full names such as
                       // System.Object.
                       if(methodDeclaration.Name.Text==methodName && 
                            methodDeclaration.ReturnType.Name == returnType.FullName &&
                            methodDeclaration.Parameters.Count==codeParams.Count)
                        {
                            matches = true;
                            // Each declared parameter must equal some Invoke parameter by both
                            // name and full type name; the order of parameters is not checked.
                            foreach (AstNode paramNode in methodDeclaration.Parameters)
                            {
                                ParameterDeclaration param = (ParameterDeclaration)paramNode;
                                bool isParamValid = false;
                                foreach (System.Reflection.ParameterInfo p1 in invokeMethod.GetParameters())
                                {
                                   if (param.Name == p1.Name && param.ParameterType.Name == p1.ParameterType.FullName)
                                    {
                                        isParamValid = true;
                                        break;
                                    }
                                }
                                if (!isParamValid)
                                {
                                    matches= false;
                                    break;
                                }
                            }
                            if (matches)
                            {
                                methodFound=methodDeclaration;
                                break;                           
                            }                          
                        }
                    }
                }
                // matches is true here only when methodFound was set, since every failed candidate
                // resets it to false.
                if (matches)
                {
                    //Check to make sure it and its children contain no body details
                    bool hasUseMethodCodeBeenAdded = false;
                    // Only the name, type references and parameter declarations are expected in an
                    // empty stub; any other child node counts as code added by the user, and the
                    // method is then kept.
                    foreach (AstNode node in methodFound.ChildNodes)
                    {
                        if (node.GetType() != typeof(QualifiedIdentifier) &&
                            node.GetType() != typeof(TypeReference) &&
                            node.GetType() != typeof(ParameterDeclaration))
                        {
                            hasUseMethodCodeBeenAdded = true;
                            break;
                        }
                    }
                    //Remove method if detected
                    if (!hasUseMethodCodeBeenAdded)
                    {
                        List<AstNode> nodesToBeRemoved = new List<AstNode>();
                        nodesToBeRemoved.Add(methodFound);
                        // RemoveCode takes a list of nodes, so the single method is wrapped in
                        // one.
                        loader.UserInterfaceService.RemoveCode(classTypeName, nodesToBeRemoved);
                    }
                }
            
               
            }
        }
    }
}
