/*
 * Models security principals for WPF binding: Principal keeps a name, SID, description and three
 * observable membership lists as dependency properties, and Group and User extend it. Group adds
 * lists of nested groups and users, while User adds only constructors. Every constructor chains to
 * Principal's, so each instance starts with non-null, empty membership lists and an empty Name and
 * Description before a derived constructor overwrites Name or Sid. Sid has no default and stays
 * null unless set. DALUser is a plain field, so changing it raises no property notification.
 */
using System;
using System.Windows;

namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    public class Principal : DependencyObject
    {
        /// <summary>
        /// Each registration is keyed to Principal, and its value lives in the DependencyObject
        /// store, so reads and writes go through GetValue and SetValue and must happen on the
        /// object's dispatcher thread.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("NameProperty", typeof(string), typeof(Principal));
        public static readonly DependencyProperty SidProperty = DependencyProperty.Register("SidProperty", typeof(string), typeof(Principal));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("DescriptionProperty", typeof(string), typeof(Principal));
        public static readonly DependencyProperty GroupMembershipsProperty = DependencyProperty.Register("GroupMembershipsProperty", typeof(GroupsObservableCollection), typeof(Principal));
        public static readonly DependencyProperty RoleMembershipsProperty = DependencyProperty.Register("RoleMembershipsProperty", typeof(RolesObservableCollection), typeof(Principal));
        public static readonly DependencyProperty InheritedRoleMembershipsProperty = DependencyProperty.Register("InheritedRoleMembershipsProperty", typeof(RolesObservableCollection), typeof(Principal));

        private DAL.User dalUser;


        /// <summary>
        /// Collections are created per instance here because a collection given as a registration
        /// default would be shared by every instance.
        /// </summary>
        public Principal()
        {
            Name = "";
            Description = "";
            GroupMemberships = new GroupsObservableCollection();
            RoleMemberships = new RolesObservableCollection();
            InheritedRoleMemberships = new RolesObservableCollection();
        }

        public String Name
        {
            get { return (String)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public String Sid
        {
            get { return (String)GetValue(SidProperty); }
            set { SetValue(SidProperty, value); }
        }

        public String Description
        {
            get { return (String)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public GroupsObservableCollection GroupMemberships
        {
            get { return (GroupsObservableCollection)GetValue(GroupMembershipsProperty); }
            set { SetValue(GroupMembershipsProperty, value); }
        }

        public RolesObservableCollection RoleMemberships
        {
            get { return (RolesObservableCollection)GetValue(RoleMembershipsProperty); }
            set { SetValue(RoleMembershipsProperty, value); }
        }

        /// <summary>
        /// Kept apart from RoleMemberships: Runtime.RefreshRoleMembership fills it with roles that
        /// the current user's assignment query returns but that the user does not hold directly.
        /// </summary>
        public RolesObservableCollection InheritedRoleMemberships
        {
            get { return (RolesObservableCollection)GetValue(InheritedRoleMembershipsProperty); }
            set { SetValue(InheritedRoleMembershipsProperty, value); }
        }

        public DAL.User DALUser
        {
            get { return dalUser; }
            set { dalUser = value; }
        }
    }

    public class Group : Principal
    {
        public static readonly DependencyProperty GroupsProperty = DependencyProperty.Register("GroupsProperty", typeof(GroupsObservableCollection), typeof(Group));
        public static readonly DependencyProperty UsersProperty = DependencyProperty.Register("UsersProperty", typeof(UsersObservableCollection), typeof(Group));


        /// <summary>
        /// The base constructor runs first, so Name, Description and the membership lists already
        /// exist, and only Groups and Users are added here.
        /// </summary>
        public Group() 
        {
            Groups = new GroupsObservableCollection();
            Users = new UsersObservableCollection();
        }

        public Group(String name)
        {
            Name = name;
            Groups = new GroupsObservableCollection();
            Users = new UsersObservableCollection();
        }

        /// <summary>
        /// Name and Sid overwrite the base constructor's defaults; Runtime.RefreshRoleMembership
        /// uses this form when an assignment names a group that is not yet in the shared list.
        /// </summary>
        public Group(String name, String sid)
        {
            Name = name;
            Sid = sid;
            Groups = new GroupsObservableCollection();
            Users = new UsersObservableCollection();
        }

        public GroupsObservableCollection Groups
        {
            get { return (GroupsObservableCollection)GetValue(GroupsProperty); }
            set { SetValue(GroupsProperty, value); }
        }
        public UsersObservableCollection Users
        {
            get { return (UsersObservableCollection)GetValue(UsersProperty); }
            set { SetValue(UsersProperty, value); }
        }
    }

    public class User : Principal
    {
        public User()
        {
        }

        public User(String name)
        {
            Name = name;
        }

        /// <summary>
        /// Used by Runtime.RefreshRoleMembership for assignment accounts and for the current
        /// Windows user, which are found again later by Sid.
        /// </summary>
        public User(String name, String sid)
        {
            Name = name;
            Sid = sid;
        }
    }
}
