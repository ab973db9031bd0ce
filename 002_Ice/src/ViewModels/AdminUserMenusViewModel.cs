/*
 * Backs an admin screen where an operator chooses, for each user, which applications appear on
 * that user's menu, and then saves or discards those choices. The user list is loaded on the first
 * read of Users. Each User loads its own application list only when its Applications is first
 * read; that list merges every known application with the ones persisted for that user. Edits
 * travel upward through PropertyChanged: toggling an application marks its User modified, and any
 * User property change re-queries SaveChangesCommand. Saving writes or deletes per-user data,
 * clears the flags, publishes ConfigurationUpdatedEvent and closes; discarding drops the cached
 * list so the next read reloads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Ice.Common;
using Ice.Components;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Events;

namespace Ice.ViewModels
{
    /// <summary>
    /// Closing goes through CanClose into CanInactivate, so any close while a user is modified
    /// prompts to save, discard or cancel.
    /// </summary>
    public class AdminUserMenusViewModel : Screen, IConfirmInactivate
                                         , IHandle<ConfigurationUpdatedEvent>
    {
        private readonly IUserInfo _userInfo;
        private readonly IAppMenuReader _menuReader;
        private readonly ICobolApplicationData _cobolAppData;
        private readonly IUserApplicationsWriter _userAppsWriter;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Null means not loaded yet; the Users getter fills it through GetUsers on the next read.
        /// </summary>
        private IEnumerable<User> _users;
        private string _userFilterText;
        private User _selectedUser;

        public AdminUserMenusViewModel(IUserInfo userInfo, IAppMenuReader menuReader,
                                          ICobolApplicationData cobolAppData, IUserApplicationsWriter userAppsWriter,
                                          IEventAggregator eventAggregator)
        {
            // CanSaveChanges is re-evaluated only when FireCanExecuteChanged is called, which
            // HandleUserChange and DiscardChanges do.
            SaveChangesCommand = new ModelCommand
            {
                ExecuteHandler = SaveChanges,
                CanExecuteHandler = CanSaveChanges
            };
            CloseCommand = new ModelCommand { ExecuteHandler = () => TryClose() };

            _userInfo = userInfo;
            _menuReader = menuReader;
            _cobolAppData = cobolAppData;
            _userAppsWriter = userAppsWriter;
            _eventAggregator = eventAggregator;
        }

        public IEnumerable<User> Users
        {
            get { return _users ?? (_users = GetUsers()); }
                private set 
                { 
                    // Handlers are detached from the old list before it is replaced, so dropped
                    // User objects stop re-querying SaveChangesCommand; a later read rebuilds the
                    // list and reattaches handlers through GetUsers.
                    if (_users != value)
                    {
                        DetachUserChangeHandler(_users);

                        _users = value;
                        NotifyOfPropertyChange(() => Users);
                        // FilteredUsers is derived from Users, so its binding must refresh as
                        // well.
                        NotifyOfPropertyChange(() => FilteredUsers);
                    }
                }
        }

        public string UserFilterText
        {
            get { return _userFilterText; }
            set 
            { 
                _userFilterText = value;
                NotifyOfPropertyChange(() => UserFilterText);
                NotifyOfPropertyChange(() => FilteredUsers);
            }
        }

        public IEnumerable<User> FilteredUsers
        {
            get 
            {
                // A null or empty filter returns the full list; otherwise only Name is matched,
                // and the result is a deferred query that runs again each time the binding reads
                // it.
                if (string.IsNullOrEmpty(UserFilterText))
                    return Users;

                return Users.Where(user => user.Name.StringContains(UserFilterText));
            }
        }

        public ModelCommand SaveChangesCommand { get; private set; }
        public ModelCommand CloseCommand { get; private set; }

        public User SelectedUser 
        { 
            get { return _selectedUser; }
                set 
                { 
                    _selectedUser = value;
                    NotifyOfPropertyChange(() => SelectedUser);
                }
            }

          #region User Membership

            /// <summary>
            /// Builds one User per entry of _userInfo.Users. UserHasCustomApplications runs for
            /// every user when ToList executes, but each persisted application list is wrapped in a
            /// Lazy and read only when that user's Applications is first accessed. The userName
            /// range variable gives each Lazy its own captured name.
            /// </summary>
            private IList<User> GetUsers()
            {
             foreach (var user in _userInfo.Users)
             {
               var applications = new List<UserApplication>(GetPersistedUserApplications(user.Name));
             } 
                var users = from u in _userInfo.Users
                            let userName = u.Name
                            let apps = new Lazy<IEnumerable<UserApplication>>(() => GetPersistedUserApplications(userName))
                            select new User(u.Name,
                                            u.FullName,
                                            u.IsDefaultUser,
                                            _menuReader.UserHasCustomApplications(userName),
                                            apps);
            var newUsers = new List<User>();
            // If building the list throws, the message is shown and an empty list is returned and
            // cached, so the screen shows no users until Users is reset.
            try { newUsers = users.ToList();

            }
            catch (Exception error)
            {
                System.Windows.MessageBox.Show("Error Msg: " + error.Message);
            }

               // Every loaded user gets the handler, so a change to any of its properties
               // re-queries SaveChangesCommand.
               AttachUserChangeHandler(newUsers);
                return newUsers;
            }

        #region Change Handlers

            private void AttachUserChangeHandler(IEnumerable<User> userList)
            {
                foreach (var user in userList)
                {
                    user.PropertyChanged += HandleUserChange;
                }
            }

            private void DetachUserChangeHandler(IEnumerable<User> userList)
            {
                foreach (var user in userList)
                {
                    user.PropertyChanged -= HandleUserChange;
                }
            }

            private void HandleUserChange(object sender, PropertyChangedEventArgs e)
            {
                SaveChangesCommand.FireCanExecuteChanged();
            }

        #endregion

            /// <summary>
            /// Performs a left outer join of every known application against the user's persisted
            /// ones on Key, keeping each element's position. Persisted applications sort by their
            /// persisted position, the rest by their position in the full list, and IsSelected
            /// marks those the user has. Example: all = A,B,C and persisted = C,A give sort keys
            /// A→1, B→1, C→0; the stable sort yields C, A, B, with C and A selected. A key repeated
            /// in the persisted list yields that application more than once.
            /// </summary>
            private IList<UserApplication> GetPersistedUserApplications(string userName)
            {
                var persistedUserApps = _menuReader.GetUserApplications(userName);
                return
                    new ObservableCollection<UserApplication>(
                        from a in _cobolAppData.AllApplications.Select(((kv, ix) => new { ix, kv }))
                            join u in persistedUserApps.Select(((kv, ix) => new { ix, kv })) on a.kv.Key equals
                                u.kv.Key into allUserApps
                            from ua in allUserApps.DefaultIfEmpty()
                            orderby ua == null ? a.ix : ua.ix
                            select new UserApplication(a.kv.Key, a.kv.Value) { IsSelected = ua != null });
            }

        #endregion

            #region Save Changes

            private bool CanSaveChanges()
            {
                // Reads the field instead of Users, so querying the command never triggers
                // loading; before loading it returns false.
                return _users != null ? _users.Any(a => a.HasModifications) : false;
            }

            private void SaveChanges()
            {
                // Both queries are deferred and run only when the writer enumerates them, so the
                // loop that clears HasModifications must come after both calls. Reading
                // Applications here loads the list for users whose applications were never opened.
                var customizedUsers = from u in Users
                                      where u.HasModifications && u.HasCustomizedMenu
                                      select Tuple.Create(u.Name, from ua in u.Applications where ua.IsSelected select ua.ApplicationCode);
                _userAppsWriter.Update(customizedUsers);

                var noncustomizedUsers = from u in Users
                                         where u.HasModifications && !u.HasCustomizedMenu
                                         select u.Name;
                // A modified user without a customized menu has its stored data deleted by name
                // rather than written with an empty selection.
                _userAppsWriter.Delete(noncustomizedUsers);

                foreach (var user in Users)
                {
                    // Each reset raises PropertyChanged, and through HandleUserChange that
                    // re-queries the save command.
                    user.HasModifications = false;
                }

                // This class handles ConfigurationUpdatedEvent by calling DiscardChanges, so
                // wherever it is subscribed the saved list is dropped and reloaded on the next
                // read.
                _eventAggregator.PublishOnUIThread(new ConfigurationUpdatedEvent());
                TryClose();
            }

            #endregion

            #region Cancel Changes

            private void DiscardChanges()
            {
                // The selection is cleared first so nothing stays bound to a User from the list
                // being dropped.
                SelectedUser = null;

                // We reset all of the data and just repopulate things on a discard.
                Users = null;
                // Setting Users to null changes no User, so no handler fires; the command is
                // re-queried here, and with _users null CanSaveChanges returns false.
                SaveChangesCommand.FireCanExecuteChanged();
            }

            #endregion

            #region Deactivation Overrides

            /// <summary>
            /// "Close" the view.  This will force a call to the overridden
            /// CanInactivate, which in this case will force the View to ask
            /// the end user if it wants to save the changes.
            /// </summary>
            public override void CanClose(Action<bool> callback)
            {
                // The decision, including any save prompt, is made synchronously before the
                // callback runs.
                callback.Invoke(CanInactivate());
            }

            /// <summary>
            /// Overridden to allow us to prompt the user to save if the form
            /// is dirty.
            /// </summary>
            /// <returns>true to continue the close, false to cancel it</returns>
            public bool CanInactivate()
            {
                // Reading Users loads the list if it was never loaded; a freshly loaded list has
                // no modifications, so the close proceeds.
                if (!Users.Any(a => a.HasModifications))
                {
                    return true;
                }

                var result = MessageBox.Show("Do you want to save your changes?",
                                             "Save Changes?",
                                             MessageBoxButton.YesNoCancel);

                switch (result)
                {
                    case MessageBoxResult.Cancel:
                        return false;
                    case MessageBoxResult.No:
                        DiscardChanges();
                        return true;
                    case MessageBoxResult.Yes:
                        SaveChanges();
                        // SaveChanges already calls TryClose itself, so this returns false to stop
                        // the close currently in progress.
                        return false;
                    default:
                        // Only reached with a result outside Yes, No and Cancel.
                        throw new InvalidOperationException("Unexpected response: " + result);
                }
            }

            #endregion

            #region Implementation of IHandle<ConfigurationUpdated>

            /// <summary>
            /// Any configuration update, including one this screen publishes after saving, resets
            /// the cached users.
            /// </summary>
            void IHandle<ConfigurationUpdatedEvent>.Handle(ConfigurationUpdatedEvent message)
            {
                DiscardChanges();
            }

        #endregion

            #region Implementation Types

    /// <summary>
    /// Holds one user's menu choices and tracks unsaved edits in HasModifications, which the view
    /// model clears only after saving.
    /// </summary>
    public class User : PropertyChangedBase
                        {
                            /// <summary>
                            /// Supplies the merged application list the first time Applications is
                            /// read.
                            /// </summary>
                            private readonly Lazy<IEnumerable<UserApplication>> _userApplicationsProxy;
                            private bool _hasCustomizedMenu;
                            private bool _hasModifications;
                            private IList<UserApplication> _applications;

                            public User(string name, string fullName, bool isDefaultUser, bool userHasCustomMenu, Lazy<IEnumerable<UserApplication>> userApplicationsProxy)
                            {
                                _userApplicationsProxy = userApplicationsProxy;
                                Name = name;
                                FullName = fullName;
                                IsDefaultUser = isDefaultUser;
                                _hasCustomizedMenu = userHasCustomMenu;
                                _hasModifications = false;
                            }

                            public string Name { get; private set; }
                            public string FullName { get; private set; }
                            public bool IsDefaultUser { get; private set; }

                            public bool HasCustomizedMenu 
                            { 
                                get { return _hasCustomizedMenu; }
                                set 
                                { 
                                    // Marks the user modified only when the value actually
                                    // changes.
                                    if (_hasCustomizedMenu != value)
                                    {
                                        _hasCustomizedMenu = value;
                                        NotifyOfPropertyChange(() => HasCustomizedMenu);

                                        HasModifications = true;
                                    }
                                }
                            }

                            public bool HasModifications 
                            { 
                                get { return _hasModifications; }
                                // Always notifies, even when the value is unchanged, so every
                                // reset during a save raises an event.
                                set 
                                { 
                                    _hasModifications = value;
                                    NotifyOfPropertyChange(() => HasModifications);
                                }
                            }

                            /// <summary>
                            /// The list is built on the first read; from then on edits to it set
                            /// HasModifications.
                            /// </summary>
                            public IList<UserApplication> Applications { get { return _applications ?? (_applications = GetApplications()); } }

                            /// <summary>
                            /// Wraps the loaded applications in an ObservableCollection. A property
                            /// change on any application present at load, or any add or remove on
                            /// the collection, marks the user modified.
                            /// </summary>
                            private IList<UserApplication> GetApplications()
                            {
                                var applications =  new ObservableCollection<UserApplication>(_userApplicationsProxy.Value);
                                applications.CollectionChanged += HandleAppsCollectionChange;

                                foreach (var application in applications)
                                {
                                    application.PropertyChanged += HandleAppChange;
                                }

                                return applications;
                            }

                            private void HandleAppChange(object sender, PropertyChangedEventArgs e)
                            {
                                HasModifications = true;
                            }

                            private void HandleAppsCollectionChange(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                            {
                                HasModifications = true;
                            }
                        }

                        /// <summary>
                        /// An application code paired with its display name; SaveChanges writes the
                        /// codes of the selected entries.
                        /// </summary>
                        public class UserApplication : PropertyChangedBase
                        {
                            private bool _isSelected;

                            public UserApplication(string applicationCode, string applicationName)
                            {
                                ApplicationCode = applicationCode;
                                ApplicationName = applicationName;
                            }

                            public string ApplicationCode { get; private set; }
                            public string ApplicationName { get; private set; }

                            public bool IsSelected
                            {
                                get { return _isSelected; }
                                set 
                                { 
                                    _isSelected = value;
                                    NotifyOfPropertyChange(() => IsSelected);
                                }
                            }
                        }

            #endregion
    }
}
