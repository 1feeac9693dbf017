/*
 * Service contract for modal messages: errors, warnings and confirmations, each shown over either
 * a WinForms control or a CMIExtension. Text and title parameters accept literal text or a message
 * id. ValidationService passes text it has already resolved and formatted, together with a title
 * id and a subsystem. Confirmations return a bool, and most of their overloads name the default
 * button.
 */
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    public interface IMessageBoxService : IService
    {
        /// <summary>
        /// ShowError has eight overloads, and ShowWarning has the same eight. Each set covers every
        /// mix of control or extension owner, with or without a subsystem, and with or without a
        /// title.
        /// </summary>
        void ShowError(Control parent, string messageOrMessageId, string titleOrTitleId);
        void ShowError(Control parent, string messageOrMessageId);
        void ShowError(Control parent, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId);
        void ShowError(Control parent, PSESubsystem subsystem, string messageOrMessageId);
        void ShowError(CMIExtension ext, string messageOrMessageId, string titleOrTitleId);
        void ShowError(CMIExtension ext, string messageOrMessageId);
        void ShowError(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId);
        void ShowError(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId);

        void ShowWarning(Control parent, string messageOrMessageId, string titleOrTitleId);
        void ShowWarning(Control parent, string messageOrMessageId);
        void ShowWarning(Control parent, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId);
        void ShowWarning(Control parent, PSESubsystem subsystem, string messageOrMessageId);
        void ShowWarning(CMIExtension ext, string messageOrMessageId, string titleOrTitleId);
        void ShowWarning(CMIExtension ext, string messageOrMessageId);
        void ShowWarning(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId);
        void ShowWarning(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId);

        /// <summary>
        /// ShowConfirm has ten overloads. Only the control overloads without a subsystem may leave
        /// out the default button; every extension overload and every subsystem overload requires
        /// one.
        /// </summary>
        bool ShowConfirm(Control parent, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton);
        bool ShowConfirm(Control parent, string messageOrMessageId, CtxButton defaultButton);
        bool ShowConfirm(Control parent, string messageOrMessageId, string titleOrTitleId);
        bool ShowConfirm(Control parent, string messageOrMessageId);
        bool ShowConfirm(Control parent, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton);
        bool ShowConfirm(Control parent, PSESubsystem subsystem, string messageOrMessageId, CtxButton defaultButton);
        bool ShowConfirm(CMIExtension ext, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton);
        bool ShowConfirm(CMIExtension ext, string messageOrMessageId, CtxButton defaultButton);
        bool ShowConfirm(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string titleOrTitleId, CtxButton defaultButton);
        bool ShowConfirm(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, CtxButton defaultButton);

        /// <summary>
        /// The details variant exists only with a subsystem and takes every argument, including a
        /// separate details text or id, for both kinds of owner.
        /// </summary>
        bool ShowConfirmWithDetails(Control parent, PSESubsystem subsystem, string messageOrMessageId, string detailsMessageOrMessageId, string titleOrTitleId, CtxButton defaultButton);
        bool ShowConfirmWithDetails(CMIExtension ext, PSESubsystem subsystem, string messageOrMessageId, string detailsMessageOrMessageId, string titleOrTitleId, CtxButton defaultButton);
    }
}
