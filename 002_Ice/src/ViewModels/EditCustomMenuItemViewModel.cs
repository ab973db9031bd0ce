/*
 * Backs the dialog for adding or editing a custom menu item. The user names the item, picks a
 * parent location from a menu tree and chooses a COBOL or batch program. Name, Location and
 * ProgramName decide whether Save is enabled, and each of their setters re-queries that check.
 * Opening the location selector preselects the node matching ParentKey, and confirming copies that
 * node's path and keys back. Saving checks that the program file exists, sets ProgramType from its
 * extension and closes the dialog with the outcome.
 */
using Caliburn.Micro;
using Ice.Components;
using Ice.Core.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Windows;

namespace Ice.ViewModels
{
    public class EditCustomMenuItemViewModel : Screen
    {
        public EditCustomMenuItemViewModel()
        {
            SelectLocationCommand = new ModelCommand { ExecuteHandler = SelectLocation };
            CancelSelectLocationCommand = new ModelCommand { ExecuteHandler = CancelSelectLocation };
            BrowseForProgramCommand = new ModelCommand { ExecuteHandler = BrowseForProgram };
            SaveChangesCommand = new ModelCommand { ExecuteHandler = SaveChanges, CanExecuteHandler = CanSaveChanges };
            CancelChangesCommand = new ModelCommand { ExecuteHandler = CancelChanges };
        }

        /// <summary>
        /// Save stays disabled until name, location and program are all non-empty. The setters
        /// trim, so input made only of whitespace counts as empty.
        /// </summary>
        private bool CanSaveChanges()
        {
            return !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Location) && !string.IsNullOrEmpty(ProgramName);
        }

        private void CancelChanges()
        {
            TryClose(false);
        }

        /// <summary>
        /// Resolves ProgramName to an existing file and sets ProgramType from it, or shows the last
        /// error message. A name without an extension is treated as COBOL, so PAYROLL becomes
        /// PAYROLL.cob. A .bat file must exist exactly as given. A .cob file is first looked for as
        /// given and then under CodePrefix; with CodePrefix C:\Code, that means PAYROLL.cob and
        /// then C:\Code\PAYROLL.cob.
        /// </summary>
        private void SaveChanges()
        {
            var success = false;
            var fileName = ProgramName;
            var message = string.Empty;
            if (!Path.HasExtension(fileName))
                fileName = fileName + ".cob";
            // Any other extension, such as run.exe, skips every check and fails with the
            // invalid-file message.
            if (fileName.EndsWith(".bat", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(".cob", StringComparison.OrdinalIgnoreCase))
            {
                if (fileName.EndsWith(".bat", StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(ProgramName))
                    {
                        ProgramType = ItemProgramType.WindowsProgram;
                        success = true;
                    }
                    else
                    {
                        message = "Batch program does not exist: " + fileName;
                    }
                }
                if (!success && fileName.EndsWith(".cob", StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(fileName))
                    {
                        ProgramType = ItemProgramType.CobolProgram;
                        success = true;
                    }
                    else
                    {
                        message = "Cobol program does not exist: " + fileName;
                    }
                }
                // Only the COBOL case gets the CodePrefix fallback. A missing .bat also reaches
                // this block, but its path does not end in .cob, so the batch message stays.
                if (!success)
                {
                    fileName = CodePrefix + @"\" + fileName;
                    if (fileName.EndsWith(".cob", StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(fileName))
                        {
                            ProgramType = ItemProgramType.CobolProgram;
                            success = true;
                        }
                        else
                        {
                            // On this final failure the message names the prefixed path, replacing
                            // the earlier relative one.
                            message = "Cobol program does not exist: " + fileName;
                        }
                    }
                }
            }
            else
            {
                message = "Invalid file, COB and BAT files only: " + fileName;
            }
            // The dialog closes whether or not the file was found. Success is passed as the close
            // result, so the caller can tell a confirmed save from a failed one.
            if (!success)
                MessageBox.Show(message, "Error Message");
            TryClose(success);
        }

        /// <summary>
        /// Folder of COBOL programs. SaveChanges uses it as the fallback search root, and
        /// BrowseForProgram uses it as the dialog's starting folder.
        /// </summary>
        public string CodePrefix { get; set; }

        private string _appKey;
        public string AppKey
        {
            get { return _appKey; }
            set
            {
                _appKey = value;
                NotifyOfPropertyChange(() => AppKey);
            }
        }

        private string _parentKey;
        public string ParentKey
        {
            get { return _parentKey; }
            set
            {
                _parentKey = value;
                NotifyOfPropertyChange(() => ParentKey);
            }
        }

        private string _key;
        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                NotifyOfPropertyChange(() => Key);
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                // Callers must not assign null, because the value is trimmed before it is stored.
                _name = value.Trim();
                NotifyOfPropertyChange(() => Name);
                SaveChangesCommand.FireCanExecuteChanged();
            }
        }

        private string _location;
        public string Location
        {
            get { return _location; }
            set
            {
                _location = value.Trim();
                NotifyOfPropertyChange(() => Location);
                SaveChangesCommand.FireCanExecuteChanged();
            }
        }

        private string _programName;
        public string ProgramName
        {
            get { return _programName; }
            set
            {
                _programName = value.Trim();
                NotifyOfPropertyChange(() => ProgramName);
                SaveChangesCommand.FireCanExecuteChanged();
            }
        }

        private ItemProgramType _programType;
        public ItemProgramType ProgramType
        {
            get { return _programType; }
            set
            {
                _programType = value;
                NotifyOfPropertyChange(() => ProgramType);
            }
        }

        public IEnumerable<MenuTreeViewModel> MenuTree { get; set; }

        /// <summary>
        /// Opening the selector first selects and expands the tree node whose key matches
        /// ParentKey, so MenuTree must be set before this becomes true.
        /// </summary>
        private bool _locationSelectorIsOpen;
        public bool LocationSelectorIsOpen
        {
            get { return _locationSelectorIsOpen; }
            set
            {
                _locationSelectorIsOpen = value;
                if (_locationSelectorIsOpen)
                    SetSelectedTreeNode(MenuTree, ParentKey);
                NotifyOfPropertyChange(() => LocationSelectorIsOpen);
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first node whose key equals parentKey, ignoring
        /// case. The match is selected and expanded, and each ancestor is expanded as the recursion
        /// unwinds, so the match is visible. It returns false and changes nothing when no node
        /// matches. Selections made earlier are not cleared.
        /// </summary>
        private static bool SetSelectedTreeNode(IEnumerable<MenuTreeViewModel> nodes, string parentKey)
        {
            foreach (var node in nodes)
            {
                if (string.Equals(node.Key, parentKey, StringComparison.OrdinalIgnoreCase))
                {
                    node.IsSelected = true;
                    node.IsExpanded = true;
                    return true;
                }
                if (SetSelectedTreeNode(node.Items, parentKey))
                {
                    node.IsExpanded = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Pre-order walk that checks a node before its children and returns the first node with
        /// IsSelected set. It returns null when nothing is selected.
        /// </summary>
        private static MenuTreeViewModel GetSelectedTreeNode(IEnumerable<MenuTreeViewModel> nodes)
        {
            foreach (var node in nodes)
            {
                if (node.IsSelected)
                {
                    return node;
                }
                var selection = GetSelectedTreeNode(node.Items);
                if (selection != null)
                    return selection;
            }
            return null;
        }

        public ModelCommand SelectLocationCommand { get; private set; }
        public ModelCommand CancelSelectLocationCommand { get; private set; }
        public ModelCommand BrowseForProgramCommand { get; private set; }
        public ModelCommand SaveChangesCommand { get; private set; }
        public ModelCommand CancelChangesCommand { get; private set; }

        /// <summary>
        /// With no selected node, the fields keep their values. The selector closes in both cases.
        /// </summary>
        private void SelectLocation()
        {
            var node = GetSelectedTreeNode(MenuTree);
            if (node != null)
            {
                Location = node.Path;
                ParentKey = node.Key;
                AppKey = node.AppKey;
            }
            LocationSelectorIsOpen = false;
        }

        private void CancelSelectLocation()
        {
            LocationSelectorIsOpen = false;
        }

        private void BrowseForProgram()
        {
            string initialFolder = null;
            // COBOL programs start browsing in CodePrefix. Otherwise the current program's folder
            // is used only if that file still exists. A null folder leaves the dialog at its
            // default.
            if (ProgramType == ItemProgramType.CobolProgram)
                initialFolder = CodePrefix;
            else if (File.Exists(ProgramName) && Directory.Exists(Path.GetDirectoryName(ProgramName)))
                initialFolder = Path.GetDirectoryName(ProgramName);

            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = initialFolder,
                Filter = "All Programs|*.cob;*.bat|Cobol Programs|*.cob|Windows Programs|*.bat",
            };
            if (dialog.ShowDialog() == true)
            {
                var value = dialog.FileName;
                // Any chosen file that is not .cob counts as a Windows program. ProgramType is set
                // before ProgramName, so it is already current when the name change is announced.
                if (value.EndsWith(".cob", StringComparison.OrdinalIgnoreCase))
                    ProgramType = ItemProgramType.CobolProgram;
                else
                    ProgramType = ItemProgramType.WindowsProgram;
                ProgramName = value;
            }
        }
    }
}
