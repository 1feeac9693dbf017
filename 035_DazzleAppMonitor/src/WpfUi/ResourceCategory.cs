/*
 * Category objects for the UI: each has a name and a selection flag, reports changes through
 * INotifyPropertyChanged, and raises Selected when it becomes selected. Two categories are equal
 * only when their runtime types match and their names are equal, and the hash follows the name, so
 * equal categories hash alike. The subclasses mostly fix a name in their parameterless
 * constructors, and PlaylistCategory adds editing state.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Dazzle.AppMonitor.WpfUi
{
    public class ResourceCategory : INotifyPropertyChanged
    {
        private string _name;
        private bool _isSelected;
        private EventHandler selected;
        private PropertyChangedEventHandler propertyChangedEvent;
        
        public ResourceCategory()
            : this("")
        {
            
        }

        /// <summary>
        /// Setting Name here raises PropertyChanged, but no handler can be attached yet, so none is
        /// called.
        /// </summary>
        public ResourceCategory(string Name)
        {
            this.Name = Name;
        }        


        public string Name
        {
            get { return _name; }
            set
            {
                _name = value; 
                OnPropertyChanged("Name"); 
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Assigning the current value does nothing; a real change raises PropertyChanged and
            // then OnSelectionChanged.
            set { if ( _isSelected != value )
                  {
                        _isSelected = value;
                        OnPropertyChanged("IsSelected");
                        OnSelectionChanged();
                  }
            }
        }

        /// <summary>
        /// Both event accessors are synchronized, so adding and removing handlers locks on the
        /// instance.
        /// </summary>
        public event EventHandler Selected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { selected += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { selected -= value; }
        }

        /// <summary>
        /// Raises Selected only while IsSelected is true, so a deselection is reported through
        /// PropertyChanged alone. Called directly while selected, it raises Selected again.
        /// </summary>
        public void OnSelectionChanged()
        {
            if ( IsSelected && selected != null )
            {
                selected(this, new EventArgs());
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { propertyChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { propertyChangedEvent -= value; }
        }
        
        /// <summary>
        /// Helper to raise the PropertyChanged event
        /// </summary>
        protected void OnPropertyChanged(string property)
        {           
            if ( propertyChangedEvent != null )
            {
                propertyChangedEvent(this, new PropertyChangedEventArgs(property));
            }
        }


        /// <summary>
        /// A RecommendedCateogry and a plain ResourceCategory named "Recommended" are not equal,
        /// because their runtime types differ.
        /// </summary>
        public override bool Equals( object obj )
        {
            ResourceCategory cat = obj as ResourceCategory;
            return cat != null && cat.GetType() == GetType() && Name == cat.Name;
        }

        /// <summary>
        /// A null name hashes to 0. Any two equal categories have the same name and therefore the
        /// same hash.
        /// </summary>
        public override int GetHashCode()
        {
            if ( Name == null )
            {
                return 0;
            }

            return Name.GetHashCode();
        }
    }

    public class RecommendedCateogry : ResourceCategory
    {
        public RecommendedCateogry()
            :base("Recommended")
        {

        }
    }

    public class DazzleStoreCategory : ResourceCategory
    {
        public DazzleStoreCategory()
            :base("Dazzle Store")
        {

        }
    }

    public class StartMenuCategory : ResourceCategory
    {
        public StartMenuCategory()
            : base( "<start_menu>" )
        {
        }

        public StartMenuCategory( string name )
            : base(name)
        {
        }
    }


    public class PlaylistCategory : ResourceCategory
    {
        private bool _IsEditing;
        private string _EditedName = "";
                
        public PlaylistCategory()
            : base("<playlist>")
        {
        }

        public PlaylistCategory(string name)
            : base(name)
        {

        }

        public bool IsEditing
        {
            get { return _IsEditing; }
            // Unlike IsSelected, these setters raise PropertyChanged even when the value is
            // unchanged.
            set { _IsEditing = value; OnPropertyChanged("IsEditing"); }
        }

        public string EditedName
        {
            get { return _EditedName; }
            set { _EditedName = value; OnPropertyChanged("EditedName"); }
        }
    }



    public class DazzleFolderCategory : PlaylistCategory
    {
        public DazzleFolderCategory() : base("Downloads")
        {
        }
    }

}
