/*
 * Base class for designer extender components that attach a help topic to a form and send help
 * requests to a framework object registered for a primary form. The first time a topic is set, the
 * extender subscribes to the form's HelpRequested, Shown and FormClosed events. On Shown it
 * subscribes to the help-link clicks of the form's AssistiveText controls, and both help paths end
 * in ShowHelp. ShowHelp looks the form up in a static table and climbs through owner forms until
 * it finds a framework; if none is registered, nothing is shown. RegisterActiveForm must therefore
 * run for the form or one of its owners before help can appear, and FormClosed removes the form's
 * entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
   //=====================================================================
   /// <summary>
   /// Base class for Ext solution HelpExtenders.
   /// 
   /// Local Variables:
   ///    m_HelpTopic - enum type containing all the help topics in the project. 
   /// </summary>
   [ProvideProperty("HelpTopic", typeof(Control))]
   public abstract class HelpExtender<T> : Component, IExtenderProvider where T : struct
   {
      // Holds our last help topic. There's only one topic for the page, so
      // it is set via SetHelpTopic.
      protected T m_HelpTopic;
      /// <summary>
      /// Events are hooked only once per extender, on the first form passed to SetHelpTopic. Later
      /// calls only replace the topic.
      /// </summary>
      private bool m_topicSet = false;
      private IContainer components;

      protected abstract string HelpFileName { get; }
      protected abstract string LinkedHelpFileNames { get; }
      /// <summary>
      /// A static field in a generic class exists once per type argument, so a form registered
      /// through one HelpExtender&lt;T&gt; cannot be found through a HelpExtender with a different
      /// T.
      /// </summary>
      private static IDictionary<Form, ICmiFramework2> s_ActivePrimaryForms = new Dictionary<Form, ICmiFramework2>();

      #region Constructors
      public HelpExtender()
      {
         InitializeComponent();
      }

      public HelpExtender(IContainer container)
      {
         ///
         /// Required for Windows.Forms Class Composition Designer support
         ///
         container.Add(this);
         InitializeComponent();
      }
      #endregion

      #region Private methods
      bool IExtenderProvider.CanExtend(object extendee)
      {
         // Only forms get the HelpTopic property, which is why SetHelpTopic can cast its control
         // to Form.
         return extendee is Form;
      }

      /// <summary>
      /// Does not descend into an AssistiveText control itself. Any other control with children is
      /// searched recursively. This runs from Shown, which a form raises only the first time it is
      /// displayed.
      /// </summary>
      private void HookAssistiveTextControls(Control parent)
      {
         foreach (Control child in parent.Controls)
         {
            // Recurses into every child that holds controls, including Panel and GroupBox.
            if (child is AssistiveText)
            {
               AssistiveText assistText = (AssistiveText)child;
               assistText.HelpLinkClicked += new AssistiveTextLinkClickedHandler(AssistiveTextHelpLinkClicked);
            }
            else if (child.HasChildren)
            {
               HookAssistiveTextControls(child);
            }
         }
      }

      private void UnHookAssistiveTextControls(ContainerControl parent)
      {
         foreach (Control child in parent.Controls)
         {
            if (child is ContainerControl)
            {
               UnHookAssistiveTextControls((ContainerControl)child);
            }
            else if (child is AssistiveText)
            {
               AssistiveText assistText = (AssistiveText)child;
               assistText.HelpLinkClicked -= new AssistiveTextLinkClickedHandler(AssistiveTextHelpLinkClicked);
            }
         }
      }

      private static ICmiFramework2 GetFramework(Form form)
      {
         ICmiFramework2 framework = null;
         // A form that is not registered falls through to its owner, so a dialog owned by a
         // registered main form uses the main form's framework.
         s_ActivePrimaryForms.TryGetValue(form, out framework);
         if (framework == null)
         {
            if (form.Owner != null)
               framework = GetFramework(form.Owner);
         }

         return framework;
      }

      private void ShowHelp(Form form, string helpFile, string helpTopic)
      {
         ICmiFramework2 framework = GetFramework(form);
         if (framework != null)
         {
            if (String.IsNullOrEmpty(helpFile))
            {
               helpFile = this.HelpFileName;
            }

            // The file and topic are simply joined. For example, "guide.chm" and "intro.htm"
            // become "guide.chm::/intro.htm". An empty topic leaves just the file name.
            if (!String.IsNullOrEmpty(helpTopic) && !helpTopic.StartsWith("::/"))
            {
               helpTopic = "::/" + helpTopic;
            }

            framework.ShowHelp(helpFile + helpTopic);
         }
      }
      #endregion

      #region Public methods

      public static void RegisterActiveForm(Form primaryForm, ICmiFramework2 framework)
      {
         // Registering the same form again replaces its earlier framework.
         s_ActivePrimaryForms[primaryForm] = framework;
      }

      public void AssistiveTextHelpLinkClicked(object sender, AssistiveTextLinkClickedEventArgs e)
      {
         AssistiveText assistControl = sender as AssistiveText;
         if (assistControl != null)
         {
            // The link's own help file is used if it has one. An empty one falls back to
            // HelpFileName in ShowHelp.
            ShowHelp(assistControl.FindForm(), e.HelpFile, e.HelpLink);
         }
      }

      private void form_Shown(object sender, EventArgs e)
      {
         // this is the last chance to attach the AssistiveText event handlers before
         // the help link is clicked... but we're also sure that all child controls have
         // been instantiated properly.
         HookAssistiveTextControls(sender as Form);
      }

      public void form_HelpRequested(object sender, HelpEventArgs hlpevent)
      {
         Form helpForm = null;
         if (sender is Form)
         {
            // A PageBase sender uses its parent form. Any other kind of sender is ignored.
            helpForm = (Form)sender;
         }
         else if (sender is PageBase)
         {
            helpForm = ((PageBase)sender).ParentForm;
         }

         if (helpForm != null)
         {
            // Always uses the most recently set topic. If that topic has no HelpTopicFile
            // attribute, the topic is null and only the file is shown.
            ShowHelp(helpForm, HelpFileName, GetHelpFile(m_HelpTopic));
         }
      }

      private void form_FormClosed(object sender, FormClosedEventArgs e)
      {
         Form closedForm = sender as Form;
         if (closedForm != null)
         {
            // Only the table for this T is cleared.
            s_ActivePrimaryForms.Remove(closedForm);
         }
      }
      #endregion

      #region Our designer attribute IOs. Same for all of the WIEXT solutions.

      [Localizable(false)]
      [Category("Appearance")]
      [Description("Help topic associated with this component.")]
      public virtual T GetHelpTopic(Control control)
      {
         return m_HelpTopic;
      }

      public virtual void SetHelpTopic(Control control, T value)
      {
         // A control that is not a Form throws InvalidCastException here.
         Form form = (Form)control;

         // install this event the first time the help topic is set.
         if (!m_topicSet)
         {
            m_topicSet = true;
            form.HelpRequested += new HelpEventHandler(form_HelpRequested);
            form.Shown += new EventHandler(form_Shown);
            form.FormClosed += new FormClosedEventHandler(form_FormClosed);
         }
         m_HelpTopic = value;
      }

      protected virtual string GetHelpFile(T value)
      {
         // By default the file comes from the HelpTopicFile attribute on the topic's enum field.
         return HelpTopicFile.GetFile(value);
      }
      #endregion

      #region Component Designer generated code
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         components = new Container();
      }
      #endregion
   }

   /// <summary>
   /// Placed on the fields of a help-topic enum to name the page each topic opens.
   /// </summary>
   [AttributeUsage(AttributeTargets.Field)]
   public class HelpTopicFile : Attribute
   {
      public string file;
      public HelpTopicFile(string file)
      {
         this.file = file;
      }

      public static string GetFile(object topic)
      {
         Type t = topic.GetType();
         string retVal = null;
         // Finds the field whose name matches the value's ToString text, so Topics.Main looks up
         // the field "Main". A value with no such field, or a field without the attribute, returns
         // null.
         System.Reflection.FieldInfo info = t.GetField(topic.ToString());
         if (info != null && System.Attribute.IsDefined(info, typeof(HelpTopicFile)))
         {
            HelpTopicFile attr = info.GetCustomAttributes(typeof(HelpTopicFile), false)[0] as HelpTopicFile;
            retVal = attr.file;
         }
         return retVal;
      }
   }
}
