/*
 * Declares the sync flags and the contract for a binding between a data source property and a
 * view. A binding exposes its source, its dirty and validation state and an error provider. Its
 * sync calls move either only dirty values or all values in a chosen Sync direction, optionally
 * with a SyncAction. Its events cover format, parse, validation, and the change and sync of each
 * side.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes.Binding;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    [Flags]
    public enum AutoSync
    {
        None            = 0,
        DataOnLeave     = 1,
        DataOnKeyStroke = 2,
        View            = 4,
        /// <summary>
        /// BothWays is 1 | 4 = 5, meaning data on leave plus view; it does not include
        /// DataOnKeyStroke.
        /// </summary>
        BothWays        = DataOnLeave | View,
        // The same flags under the names that the other pieces of the extension use.
        Never               = None,
        /// <summary>
        /// BothWays, Both and SyncInGroup all equal 5, so ToString on 5 may return any of these
        /// names; compare values, not names.
        /// </summary>
        Both                = BothWays,
        SyncInGroup         = BothWays,
        OnValueChanged      = View,
        FromSource          = View,
        Destination         = View,
        Source              = DataOnLeave,
        OnValidate          = DataOnLeave,
        OnSave              = DataOnLeave,
        OnPropertyValidated = DataOnLeave,
        Add                 = DataOnLeave,
        Modify              = DataOnLeave,
        Control             = DataOnKeyStroke,
    }

    public interface IBinding
    {
        Type DataSourceType         { get; }
        object DataSource           { get; set; }
        String DataPropertyName     { get; }

        Boolean IsDirty             { get; }
        AutoSync SyncFlag           { get; set; }
        ErrorProvider ErrorProvider { get; set; }
        bool HasErrorProvider       { get; }

        ValidationState LastValidationState { get; }
        String LastErrorMessage             { get; }
        void ReleaseBinding();
        bool SyncOnlyDirtyData(Sync whatToSync);
        bool SyncOnlyDirtyData(Sync whatToSync, SyncAction action);
        bool SyncAllData(Sync whatToSync);
        bool SyncAllData(Sync whatToSync, SyncAction action);

        event ConvertEventHandler Format;
        event ConvertEventHandler Parse;
        event EventHandler<ValidateEventArgs> Validate;
        event EventHandler DataSourceValueChanged;
        event EventHandler ViewSourceValueChanged;
        event EventHandler DataSourceSynced;
        event EventHandler ViewSourceSynced;
        event EventHandler LastValidationStateChanged;
    }
}
