using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.Classes.UIController;

namespace Obrotro.CMI.PSE.Core.Classes.Binding
{
    /// <summary>
    /// Manages a collection of bindings betwen arbitery ui components and a data source.
    /// </summary>
    public class DataSourceBindings
    {
        private Type m_dataSourceType;
        private object m_dataSource;
        private AutoSync m_defaultAutoSyncValue;
        private Hashtable m_bindings = new Hashtable();
        private List<IBinding> m_bindingsOrdered = new List<IBinding>();
        private ErrorProvider m_errorProvider;
        private EventHandler m_dataSourceSynced;
        private EventHandler m_viewSourceSynced;
        private EventHandler m_dataSourceValueChanged;
        private EventHandler m_viewSourceValueChanged;
        private EventHandler m_lastValidationStateChanged;

        #region constructors

        /// <summary>
        /// The data source type comes from the instance, so the chained constructor also rejects a
        /// Control instance.
        /// </summary>
        public DataSourceBindings(object dataSource)
            : this(dataSource == null ? null : dataSource.GetType(), AutoSync.BothWays)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }
            m_dataSource = dataSource;
        }

        public DataSourceBindings(object dataSource, AutoSync defaultAutoSyncValue)
            : this(dataSource == null ? null : dataSource.GetType(), defaultAutoSyncValue)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException("dataSource");
            }
            m_dataSource = dataSource;
        }

        /// <summary>
        /// Type-only construction leaves DataSource null until it is set, and bindings added before
        /// then receive a null data source.
        /// </summary>
        public DataSourceBindings(Type dataSourceType)
            : this(dataSourceType, AutoSync.BothWays)
        {
        }

        public DataSourceBindings(Type dataSourceType,
                                  AutoSync defaultAutoSyncValue)
        {
            if (dataSourceType == null)
            {
                throw new ArgumentNullException("dataSourceType");
            }
            // Only the type is checked here, so this rule covers both the instance and the type
            // constructors.
            if (dataSourceType.IsSubclassOf(typeof(System.Windows.Forms.Control)))
            {
                throw new ArgumentException("WinForm.Controls can't be bound to other WinForm.Controls, use UIController instead.", "dataSourceType");
            }
            m_dataSourceType = dataSourceType;
            m_defaultAutoSyncValue = defaultAutoSyncValue;
        }

        #endregion

        #region events

        /// <summary>
        /// Occurs when one of the bindings has synced its data source.
        /// </summary>
        public event EventHandler DataSourceSynced
        {
            add { m_dataSourceSynced += value; }
            remove { m_dataSourceSynced -= value; }
        }

        /// <summary>
        /// Occurs when one of the bindings has synced its view source.
        /// </summary>
        public event EventHandler ViewSourceSynced
        {
            add { m_viewSourceSynced += value; }
            remove { m_viewSourceSynced -= value; }
        }

        /// <summary>
        /// Occurs when one of the data sources changes.
        /// </summary>
        public event EventHandler DataSourceValueChanged
        {
            add { m_dataSourceValueChanged += value; }
            remove { m_dataSourceValueChanged -= value; }
        }

        /// <summary>
        /// Occurs when one of the view sources changes.
        /// </summary>
        public virtual event EventHandler ViewSourceValueChanged
        {
            add { m_viewSourceValueChanged += value; }
            remove { m_viewSourceValueChanged -= value; }
        }

        /// <summary>
        /// Occurs when the state of one of the bindings changes.
        /// </summary>
        public virtual event EventHandler LastValidationStateChanged
        {
            add { m_lastValidationStateChanged += value; }
            remove { m_lastValidationStateChanged -= value; }
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns null for a property name with no binding, and a null name throws from the
        /// Hashtable indexer.
        /// </summary>
        public IBinding this[string propertyName]
        {
            get
            {
                return (IBinding)m_bindings[propertyName];
            }
        }

        /// <summary>
        /// Gets the type of the object we are bound to
        /// </summary>
        public Type DataSourceType
        {
            get
            {
                return m_dataSourceType;
            }
        }

        /// <summary>
        /// Sets or gets the DataSource since DataBinding only allows you to set the DataSource once.
        /// This allows the object to be re-used
        /// </summary>
        public object DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                // This is a reference comparison, so assigning the same instance does not push it
                // to the bindings again, while an equal but distinct instance does. Assigning null
                // pushes null to every binding.
                if (m_dataSource != value)
                {
                    m_dataSource = value;
                    UpdateDataSource();
                }
            }
        }

        /// <summary>
        /// Gets or sets the default sync value that is given to newly added bindings.
        /// </summary>
        public AutoSync DefaultAutoSyncSetting
        {
            get { return m_defaultAutoSyncValue; }
            set { m_defaultAutoSyncValue = value; }
        }

        /// <summary>
        /// True if any of the bindings is dirty
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // An empty set reports false.
                foreach (IBinding dsb in m_bindingsOrdered)
                {
                    if (dsb.IsDirty)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Last state of the bindings after calling SyncData
        /// </summary>
        public ValidationState LastValidationState
        {
            get
            {
                if (m_bindings == null)
                {
                    return ValidationState.Valid;
                }
                // implicit start as valid
                bool valid = true;

                // NotValidated wins over Invalid wherever it appears, so states [Invalid,
                // NotValidated] give NotValidated. An empty set gives Valid.
                foreach (IBinding dsb in m_bindingsOrdered)
                {
                    if (dsb.LastValidationState ==
                        ValidationState.NotValidated)
                    {
                        return ValidationState.NotValidated;
                    }
                    if (dsb.LastValidationState ==
                        ValidationState.Invalid)
                    {
                        valid = false;
                    }
                }
                if (valid)
                {
                    return ValidationState.Valid;
                }
                return ValidationState.Invalid;
            }
        }

        public string LastErrorMessage
        {
            get
            {
                if (m_bindings == null)
                {
                    return null;
                }
                // Returns the message of the first invalid binding in add order, or null when none
                // is invalid.
                foreach (IBinding dsb in m_bindingsOrdered)
                {
                    if (dsb.LastValidationState == ValidationState.Invalid)
                    {
                        return dsb.LastErrorMessage;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets/Sets the error provider
        /// </summary>
        public ErrorProvider ErrorProvider
        {
            get { return m_errorProvider; }
            set
            {
                m_errorProvider = value;
                // Existing bindings get the new provider here, and bindings added later get it in
                // Add.
                foreach (IBinding dsb in m_bindingsOrdered)
                {
                    dsb.ErrorProvider = value;
                }
            }
        }

        #endregion

        #region add remove methods

        /// <summary>
        /// Creates a binding with no special formatting/conversion.
        /// This binding uses defaults for SyncFlag, CommitMode, and SyncMode
        /// </summary>
        /// <param name="dataPropertyName">The property name on the data source we are binding to</param>
        /// <param name="viewSource">the editable control that we are binding from/to filled with the property's value</param>
        /// <param name="viewPropertyName">the name of the viewSource's property that display's the data source  value</param>
        public IBinding Add(string dataPropertyName,
                            Control viewSource,
                            string viewPropertyName)
        {
            // The typed Add overloads all go through InternalAdd, so they receive
            // DefaultAutoSyncSetting. Add(IBinding) keeps the binding's own SyncFlag.
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSource, viewPropertyName);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Creates a binding with no special formatting/conversion.
        /// This binding uses defaults for SyncFlag, CommitMode, and SyncMode
        /// </summary>
        /// <param name="dataPropertyName">The property name on the data source we are binding to</param>
        /// <param name="viewSource">the editable control that we are binding from/to filled with the property's value</param>
        /// <param name="viewPropertyName">the name of the viewSource's property that display's the data source  value</param>
        /// <param name="defaultValue">Null is not allowed for strict types like bool </param>
        public IBinding Add(string dataPropertyName,
                                     Control viewSource,
                                     string viewPropertyName,
                                     object defaultValue)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSource, viewPropertyName,
                                                                defaultValue, null);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Creates a binding with no special formatting/conversion.
        /// This binding uses defaults for SyncFlag, CommitMode, and SyncMode
        /// </summary>
        /// <param name="dataPropertyName">The property name on the data source we are binding to</param>
        /// <param name="viewSource">the editable control that we are binding from/to filled with the property's value</param>
        /// <param name="viewPropertyName">the name of the viewSource's property that display's the data source  value</param>
        /// <param name="defaultValue">Null is not allowed for strict types like bool </param>
        public IBinding Add(string dataPropertyName,
                            Control viewSource,
                            string viewPropertyName,
                            object defaultValue,
                            UIControllerNode masterController)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSource, viewPropertyName,
                                              defaultValue, masterController);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Creates a check box binding with no special formatting/conversion.
        /// This binding uses defaults for SyncFlag, CommitMode, and SyncMode
        /// </summary>
        /// <param name="dataPropertyName">The property name on the data source we are binding to</param>
        /// <param name="checkBox">the check box control we filled with the property's value</param>
        /// <param name="checkedValue">the value the data source should be when the check box is checked</param>
        /// <param name="unCheckedValued">the value the data source should be when the check box is unchecked</param>
        public IBinding Add(string dataPropertyName,
                            CheckBox checkBox,
                            object checkedValue,
                            object unCheckedValued)
        {
            // Without an explicit WhenDisabledUse, a disabled check box is treated as
            // CurrentValue.
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, checkBox, checkedValue,
                                              unCheckedValued, WhenDisabledUse.CurrentValue);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Creates a check box binding with no special formatting/conversion.
        /// This binding uses defaults for SyncFlag, CommitMode, and SyncMode
        /// </summary>
        /// <param name="dataPropertyName">The property name on the data source we are binding to</param>
        /// <param name="checkBox">the check box control we filled with the property's value</param>
        /// <param name="checkedValue">the value the data source should be when the check box is checked</param>
        /// <param name="unCheckedValued">the value the data source should be when the check box is unchecked</param>
        /// <param name="use">How to treat the value of the checkbox when its disabled</param>
        public IBinding Add(string dataPropertyName,
                            CheckBox checkBox,
                            object checkedValue,
                            object unCheckedValued,
                            WhenDisabledUse use)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, checkBox, checkedValue,
                                              unCheckedValued, use);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Radio box's are different because they are group based... meaning that there may be more than 1 control
        /// for a data source (ie one for True, another for False)
        /// </summary>
        public IBinding Add(string dataPropertyName, RadioButton[] viewSources, params object[] dataSourceValues)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSources, dataSourceValues);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Radio box's are different because they are group based... meaning that there may be more than 1 control
        /// for a data source (ie one for True, another for False)
        /// </summary>
        public IBinding Add(string dataPropertyName, RadioButton[] viewSources, object[] dataSourceValues, object defaultValue)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSources, dataSourceValues,
                                              defaultValue);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Creates a NumericUpDownBinding (using defaults for Sync, commit, and sync settings)
        /// </summary>
        /// <param name="dataPropertyName">Name of the property</param>
        /// <param name="viewSource">Control</param>
        public IBinding Add(string dataPropertyName,
                            NumericUpDown viewSource)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSource);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Creates a NumericUpDownBinding (using defaults for Sync, commit, and sync settings)
        /// </summary>
        /// <param name="dataPropertyName">Name of the property</param>
        /// <param name="viewSource">Control</param>
        /// <param name="defaultValue">Value to use in the event we get an exception</param>
        /// <returns></returns>
        public IBinding Add(string dataPropertyName,
                                     NumericUpDown viewSource,
                                     object defaultValue)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSource, defaultValue, null);
            return InternalAdd(binding);
        }

        /// <summary>
        /// Creates a NumericUpDownBinding (using defaults for Sync, commit, and sync settings)
        /// </summary>
        /// <param name="dataPropertyName">Name of the property</param>
        /// <param name="viewSource">Control</param>
        /// <param name="defaultValue">Value to use in the event we get an exception</param>
        /// <param name="masterController"></param>
        /// <returns></returns>
        public IBinding Add(string dataPropertyName,
                                     NumericUpDown viewSource,
                                     object defaultValue,
                                     UIControllerNode masterController)
        {
            IBinding binding = BindingFactory.CreateInstance(DataSourceType, dataPropertyName, viewSource, defaultValue,
                                              masterController);
            return InternalAdd(binding);
        }

        public void Remove(IBinding binding)
        {
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }
            // Removal is keyed by DataPropertyName, so it removes whichever binding is registered
            // under that name.
            Remove(binding.DataPropertyName);
        }

        public void Remove(string dataPropertyName)
        {
            // An unknown or already removed name is a no-op.
            IBinding binding = (IBinding)m_bindings[dataPropertyName];
            if (binding != null)
            {
                m_bindings.Remove(dataPropertyName);
                m_bindingsOrdered.Remove(binding);
                // The data source is detached and every handler is unhooked, so the removed
                // binding no longer raises events through this set. Its error provider is also
                // cleared.
                binding.DataSource = null;
                binding.DataSourceSynced -= this.DataSource_OnDataSynced;
                binding.DataSourceValueChanged -= this.DataSource_OnValueChanged;
                binding.ViewSourceSynced -= this.ViewSource_OnDataSynced;
                binding.ViewSourceValueChanged -= this.ViewSource_OnValueChanged;
                binding.LastValidationStateChanged -= this.Bindings_OnLastValidationStateChanged;
                binding.ErrorProvider = null;
            }
        }

        /// <summary>
        /// Adds the binding to the methods it can call when a new data source is set
        /// </summary>
        /// <param name="binding"></param>
        public IBinding Add(IBinding binding)
        {
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }
            // The types must match exactly, so a binding made for a base or derived type is
            // rejected.
            if (!DataSourceType.Equals(binding.DataSourceType))
            {
                throw new ArgumentException("Invalid binding, dataSource types don't match", "binding");
            }
            // Hashtable.Add throws on a duplicate property name. It runs before the list add and
            // the subscriptions, so a duplicate leaves the set unchanged.
            m_bindings.Add(binding.DataPropertyName, binding);
            // this is just a convenience so we can loop over the contents in the properties
            // in a defined order rather than use the non-sequential hashtable.
            m_bindingsOrdered.Add(binding);
            // The handlers are attached before the data source is assigned below, so any sync or
            // value-change events raised by that assignment are forwarded.
            binding.ErrorProvider = this.m_errorProvider;
            binding.DataSourceSynced += this.DataSource_OnDataSynced;
            binding.DataSourceValueChanged += this.DataSource_OnValueChanged;
            binding.ViewSourceSynced += this.ViewSource_OnDataSynced;
            binding.ViewSourceValueChanged += this.ViewSource_OnValueChanged;
            binding.LastValidationStateChanged += this.Bindings_OnLastValidationStateChanged;

            // this causes the binding to be updated with the new data source
            binding.DataSource = this.DataSource;

            return binding;
        }

        #endregion

        #region sync methods

        public bool SyncOnlyDirtyData(Sync whatToSync)
        {
            return SyncOnlyDirtyData(whatToSync, SyncAction.ValidateThenCommit);
        }

        public bool SyncOnlyDirtyData(Sync whatToSync, SyncAction action)
        {
            // Validation runs over every binding before anything is committed. Commit runs only if
            // all bindings passed, or at once when action is Commit. Example: three bindings where
            // the second fails but has an error provider: the third is still validated, nothing is
            // committed, and the result is false.
            bool isValid = true;
            if (action == SyncAction.Validate ||
                action == SyncAction.ValidateThenCommit)
            {
                foreach (IBinding dsb in m_bindingsOrdered)
                {
                    if (!dsb.SyncOnlyDirtyData(whatToSync, SyncAction.Validate))
                    {
                        if (dsb.HasErrorProvider)
                        {
                            // if binding has an error provider, don't stop
                            // validating the rest of the properties so the user gets a full
                            // view of his errors.
                            isValid = false;
                        }
                        else
                        {
                            // if binding has no error provider, then just quit validating
                            // since we can't show him the full view anyway.  This saves
                            // us time.
                            return false;
                        }
                    }
                }
            }
            if (action == SyncAction.Commit ||
                (action == SyncAction.ValidateThenCommit && isValid == true))
            {
                // Commit stops at the first binding that fails. Bindings before it stay committed.
                foreach (IBinding binding in m_bindingsOrdered)
                {
                    if (!binding.SyncOnlyDirtyData(whatToSync, SyncAction.Commit))
                    {
                        return false;
                    }
                }
            }
            return isValid;
        }

        public bool SyncAllData(Sync whatToSync)
        {
            return SyncAllData(whatToSync, SyncAction.ValidateThenCommit);
        }

        public bool SyncAllData(Sync whatToSync, SyncAction action)
        {
            // Follows the same two-pass rule as SyncOnlyDirtyData, calling each binding's
            // SyncAllData instead.
            bool isValid = true;
            if (action == SyncAction.Validate ||
                action == SyncAction.ValidateThenCommit)
            {
                foreach (IBinding dsb in m_bindingsOrdered)
                {
                    if (!dsb.SyncAllData(whatToSync, SyncAction.Validate))
                    {
                        if (dsb.HasErrorProvider)
                        {
                            // if binding has an error provider, don't stop
                            // validating the rest of the properties so the user gets a full
                            // view of his errors.
                            isValid = false;
                        }
                        else
                        {
                            // if binding has no error provider, then just quit validating
                            // since we can't show him the full view anyway.  This saves
                            // us time.
                            return false;
                        }
                    }
                }
            }
            if (action == SyncAction.Commit ||
                (action == SyncAction.ValidateThenCommit && isValid == true))
            {
                foreach (IBinding dsb in m_bindingsOrdered)
                {
                    // Commit stops at the first binding that fails. Bindings before it stay
                    // committed.
                    if (!dsb.SyncAllData(whatToSync, SyncAction.Commit))
                    {
                        return false;
                    }
                }

            }
            return isValid;
        }

        /// <summary>
        /// Releases all bindings in the collection
        /// </summary>
        public void ReleaseBindings()
        {
            // The bindings stay in the set and stay subscribed; only each binding's ReleaseBinding
            // is called.
            foreach (IBinding dsb in m_bindingsOrdered)
            {
                dsb.ReleaseBinding();
            }
        }

        /// <summary>
        /// Changes the sync flag for all bindings in the set
        /// </summary>
        /// <param name="sync"></param>
        public void SetAutoSyncFlag(AutoSync sync)
        {
            // Only existing bindings change. DefaultAutoSyncSetting is untouched, so later typed
            // adds still use the default.
            foreach (IBinding dsb in m_bindingsOrdered)
            {
                dsb.SyncFlag = sync;
            }
        }

        #endregion


        #region protected methods

        protected IBinding InternalAdd(IBinding binding)
        {
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }
            // assign the default sync value
            binding.SyncFlag = m_defaultAutoSyncValue;
            // add it to our collection
            return Add(binding);
        }

        protected void UpdateDataSource()
        {
            // This runs only when DataSource changes by reference.
            foreach (IBinding dsb in m_bindingsOrdered)
            {
                dsb.DataSource = this.DataSource;
            }
        }

        #endregion

        #region event handlers

        #region event mappings

        /// <summary>
        /// The forwarded sender is the individual binding, not this set, and the same holds for the
        /// handlers below.
        /// </summary>
        private void DataSource_OnDataSynced(object sender, EventArgs e)
        {
            if (m_dataSourceSynced != null)
            {
                m_dataSourceSynced.Invoke(sender, e);
            }
        }

        private void ViewSource_OnDataSynced(object sender, EventArgs e)
        {
            if (m_viewSourceSynced != null)
            {
                m_viewSourceSynced.Invoke(sender, e);
            }
        }

        private void DataSource_OnValueChanged(object sender, EventArgs e)
        {
            if (m_dataSourceValueChanged != null)
            {
                m_dataSourceValueChanged.Invoke(sender, e);
            }
        }

        private void ViewSource_OnValueChanged(object sender, EventArgs e)
        {
            if (m_viewSourceValueChanged != null)
            {
                m_viewSourceValueChanged.Invoke(sender, e);
            }
        }

        private void Bindings_OnLastValidationStateChanged(object sender, EventArgs e)
        {
            if (m_lastValidationStateChanged != null)
            {
                m_lastValidationStateChanged.Invoke(sender, e);
            }
        }

        #endregion

        #endregion
    }
}
