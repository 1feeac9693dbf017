using System;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Common.Interfaces;
using DAL;
using System.Workflow.Activities;
using System.Configuration;
using System.Windows.Forms;
namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Choice of how a password is protected. Because NotSet is declared last, an unassigned field
    /// of this type holds 0, which is DPAPI, not NotSet.
    /// </summary>
    public enum CTXPasswordEncryptionType
    {
        /// <summary>
        /// Declaration order fixes the underlying numbers (DPAPI 0, Certificate 1, NotSet 2).
        /// Reordering or inserting members changes the number each name maps to.
        /// </summary>
        DPAPI, Certificate, NotSet
    }

    #region Interfaces for Hosted Designers

    /// <summary>
    /// Defines the interface into the hosting environment methods for the
    /// PowerShellDesigner.
    /// </summary>
    public interface IUserInterfaceService
    {
        /// <summary>
        /// Shows the code.
        /// </summary>
        void ShowCode();
        /// <summary>
        /// Shows the code.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="name">The name.</param>
        void ShowCode(System.ComponentModel.IComponent component, string name);
        /// <summary>
        /// Appends the code.
        /// </summary>
        /// <param name="codeToAppend">The code to append.</param>
        /// <param name="showCode">if set to <c>true</c> [show code].</param>
        void AppendCode(string codeToAppend, bool showCode);
        /// <summary>
        /// Removes the code.
        /// </summary>
        /// <param name="sourceKey">The source key.</param>
        /// <param name="codeToRemove">The code to remove.</param>
        void RemoveCode(string sourceKey, List<ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.AstNode> codeToRemove);
        /// <summary>
        /// Removes the property.
        /// </summary>
        /// <param name="name">The name.</param>
        void RemoveProperty(string name);
        /// <summary>
        /// Navigates to property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        bool NavigateToProperty(string propertyName);
        /// <summary>
        /// Gets the handle.
        /// </summary>
        /// <returns></returns>
        IntPtr GetHandle();
        /// <summary>
        /// Gets the app configuration.
        /// </summary>
        /// <returns></returns>
        Configuration GetAppConfiguration();
        /// <summary>
        /// Gets the local configuration.
        /// </summary>
        /// <returns></returns>
        Configuration GetLocalConfiguration();
        /// <summary>
        /// Gets the roaming configuration.
        /// </summary>
        /// <returns></returns>
        Configuration GetRoamingConfiguration();
        /// <summary>
        /// Pastes the activity can execute.
        /// </summary>
        /// <returns></returns>
        bool PasteActivityCanExecute();
        /// <summary>
        /// Command-level request to save the current activity as an code snippet
        /// </summary>
        void SaveAsSnippetExecute();
        /// <summary>
        /// Command-level query from the host if Save as Snippet is possible.
        /// </summary>
        /// <returns></returns>
        bool SaveAsSnippetCanExecute();
        /// <summary>
        /// Implements writing to the log window inside the hosting environment
        /// </summary>
        /// <param name="message">The message.</param>
        void WriteStatusMessage(string message);
        /// <summary>
        /// Add a message to the Error List in the hosting environment.
        /// </summary>
        /// <param name="message">The message.</param>
        void AddLogEntryWarning(string message);

        /// <summary>
        /// Gets the snippet path for the current user, as distinct from the application-wide path
        /// returned by GetAppSnippetPath.
        /// </summary>
        string GetUserSnippetPath();

        /// <summary>
        /// Gets the application-wide snippet path, the counterpart of GetUserSnippetPath.
        /// </summary>
        string GetAppSnippetPath();
    }
    /// <summary>
    /// This interface provides an access to the PowerShellDesigner and hosting environment.
    /// </summary>
    public interface IMUIInterface
    {
        /// <summary>
        /// Provides a way to save the current workflow project from an activity inside workflow
        /// </summary>
        /// <param name="workflowName">Name of the workflow.</param>
        /// <param name="workflowDirectory">The workflow directory.</param>
        /// <param name="workflow">The workflow.</param>
        /// <returns></returns>
        Workflow SaveWorkflow(string workflowName, string workflowDirectory, Workflow workflow);

        /// <summary>
        /// Makes intermidiate Dig UI window to be closed
        /// (workaround for "closed in parent window" issue)
        /// </summary>
        /// <param name="window"></param>
        void DuiWindowClosed(System.Windows.Window window);

        /// <summary>
        /// Makes intermidiate JobInspection UI window to be closed
        /// (workaround for "closed in parent window" issue)
        /// </summary>
        /// <param name="window"></param>
        void JobInspectionWindowClosed(System.Windows.Window window);

        /// <summary>
        /// Gets the workflow project from store.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        string GetWorkflowProjectFromStoreForInspection(string name, string version);

        /// <summary>
        /// Opens the user input UI from the store.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="version">The version.</param>
        void OpenDuiWindow(string name, string version, bool noSavesAllowed);

        /// <summary>
        /// Reports whether a workflow with this name is deployed. Only the name is passed, so
        /// unlike OpenDuiWindow and GetWorkflowProjectFromStoreForInspection, no version takes part
        /// in the check.
        /// </summary>
        bool IsWorkflowDeployed(string workflowName);

        /// <summary>
        /// Gets the local configuration.
        /// </summary>
        /// <returns></returns>
        Configuration GetLocalConfiguration();   
   
    }

    #endregion
}
