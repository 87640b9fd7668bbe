/*
 * Registers the add-in's commands with Revit when Revit starts. OnStartup builds nested menus
 * under a shared top menu: an Export submenu, the mapping and settings buttons, and a Help
 * submenu. It then writes a bitmap resource to disk and builds a toolbar from a subset of the menu
 * buttons. A toolbar item can only be made from a menu item that already exists, so the menus must
 * be built before the toolbar. OnShutdown does nothing.
 */
using System;
using Autodesk.Revit;
using System.IO;
using PribeDex.R2F.Common;
using System.Windows.Forms;
using PribeDex.R2F.C09.Properties;
using PribeDex.R2F.C09.Command;

namespace PribeDex.R2F.C09
{
    /// <summary>
    /// Builds the PribeDex &gt; FEM-Design menu and a toolbar at startup. Launcher buttons appear
    /// only for FEM-Design versions installed at that time.
    /// </summary>
    public class FDMenu : IExternalApplication
    {
        /// <summary>
        /// File name for the toolbar bitmap. Revit reads the toolbar image from this path, so the
        /// file must exist before the toolbar is shown.
        /// </summary>
        private const string ICON = "icon.bmp";
        /// <summary>
        /// Compared with == against each existing top menu name, so the match is exact and
        /// case-sensitive.
        /// </summary>
        private const string PRIBEDEX = "PribeDex";
        /// <summary>
        /// Used both as the caption of the submenu and as the toolbar's name.
        /// </summary>
        private const string FD_BUTTON = "FEM-Design";

        #region IExternalApplication members
        public Autodesk.Revit.IExternalApplication.Result OnStartup(Autodesk.Revit.ControlledApplication application)
        {
                        // Every button is bound to this assembly's path plus a command's full
                        // class name (its ClassName property). Revit uses the pair to load and run
                        // the command class.
                        string assemblyPath = GetType().Assembly.Location;
            Autodesk.Revit.MenuItem pribedexMenuItem = null;
            Autodesk.Revit.Collections.Array menuItems = new Autodesk.Revit.Collections.Array();
            // Reuses an existing top menu named PribeDex so other PribeDex add-ins share one menu
            // instead of each creating its own.
            application.GetAllTopMenus(ref menuItems);

            foreach (Autodesk.Revit.MenuItem item in menuItems)
            {
                // The first top menu with a matching name wins; any later duplicates are ignored.
                if (PRIBEDEX == item.Name)
                {
                    pribedexMenuItem = item;
                    break;
                }
            }

            if (pribedexMenuItem == null)
                pribedexMenuItem = application.CreateTopMenu(PRIBEDEX);

            Autodesk.Revit.MenuItem fdMenuItem = pribedexMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsMenu, FD_BUTTON);

            Autodesk.Revit.MenuItem exportMenuItem = fdMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsMenu, "Export");
            // The returned menu item is kept because the toolbar button for file export is built
            // from it further down.
            Autodesk.Revit.MenuItem fileMenuItem = exportMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsButton,
                R2FExportCmd.Text, assemblyPath, R2FExportCmd.ClassName);

            // Stays null when FEM-Design 8.0 is not installed. The toolbar block tests this
            // variable instead of asking about the installation again.
            Autodesk.Revit.MenuItem localLauncherMenuItem800 = null;
            if (FD.IsVersionInstalled(FD.Version.FD800))
            {
                localLauncherMenuItem800 = exportMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsButton,
                    R2FLaunch800Cmd.Text, assemblyPath, R2FLaunch800Cmd.ClassName);
            }
            
            Autodesk.Revit.MenuItem localLauncherMenuItem900 = null;
            if (FD.IsVersionInstalled(FD.Version.FD900))
            {
                localLauncherMenuItem900 = exportMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsButton,
                    R2FLaunch900Cmd.Text, assemblyPath, R2FLaunch900Cmd.ClassName);
            }

            // Mapping and settings get menu buttons only; no toolbar items are made from them.
            Autodesk.Revit.MenuItem mappingMenuItem = fdMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsButton,
                FDMappingCmd.Text, assemblyPath, FDMappingCmd.ClassName);
            Autodesk.Revit.MenuItem settingsMenuItem = fdMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsButton,
                FDSettingsCmd.Text, assemblyPath, FDSettingsCmd.ClassName);

            // About and User Manual are reachable only from this Help submenu, not from the
            // toolbar.
            Autodesk.Revit.MenuItem helpMenuItem = fdMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsMenu, "Help");
            helpMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsButton, AboutCmd.Text, assemblyPath,
                AboutCmd.ClassName);
            helpMenuItem.Append(Autodesk.Revit.MenuItem.MenuType.AsButton, UserManualCmd.Text, assemblyPath,
                UserManualCmd.ClassName);
            
            #region PribeDex menu
            #region Write out icon file
            // The path is built from the process's current working directory, not the assembly
            // folder. The bitmap is saved there on every startup, replacing any earlier copy.
            string iconLocation = Path.Combine(Directory.GetCurrentDirectory(), ICON);
            Resources.FD_Icons.Save(iconLocation);
            #endregion

            Autodesk.Revit.Toolbar fdToolBar = application.CreateToolbar();
            fdToolBar.Name = FD_BUTTON;
            fdToolBar.Image = iconLocation;

            Autodesk.Revit.ToolbarItem fileToolBarItem = fdToolBar.AddItem(fileMenuItem);
            fileToolBarItem.ItemType = Autodesk.Revit.ToolbarItem.ToolbarItemType.Button;
            fileToolBarItem.ItemText = R2FExportCmd.Text;
            fileToolBarItem.StatusbarTip = R2FExportCmd.ToolTip;
            fileToolBarItem.ToolTip = R2FExportCmd.ToolTip;
            // Index 0 picks the first image of the toolbar bitmap. Both launcher buttons use index
            // 1, so they show the same picture.
            fileToolBarItem.ImageIndex = 0;

            Autodesk.Revit.ToolbarItem localLauncherItem800 = null;
            // Only a launcher whose menu button was created gets a toolbar button, so the toolbar
            // matches the installed versions.
            if (localLauncherMenuItem800 != null)
            {
                localLauncherItem800 = fdToolBar.AddItem(localLauncherMenuItem800);
                localLauncherItem800.ItemType = Autodesk.Revit.ToolbarItem.ToolbarItemType.Button;
                localLauncherItem800.ItemText = R2FLaunch800Cmd.Text;
                localLauncherItem800.StatusbarTip = R2FLaunch800Cmd.ToolTip;
                localLauncherItem800.ToolTip = R2FLaunch800Cmd.ToolTip;
                localLauncherItem800.ImageIndex = 1;
            }

            Autodesk.Revit.ToolbarItem localLauncherItem900 = null;
            if (localLauncherMenuItem900 != null)
            {
                localLauncherItem900 = fdToolBar.AddItem(localLauncherMenuItem900);
                localLauncherItem900.ItemType = Autodesk.Revit.ToolbarItem.ToolbarItemType.Button;
                localLauncherItem900.ItemText = R2FLaunch900Cmd.Text;
                localLauncherItem900.StatusbarTip = R2FLaunch900Cmd.ToolTip;
                localLauncherItem900.ToolTip = R2FLaunch900Cmd.ToolTip;
                localLauncherItem900.ImageIndex = 1;
            }
            #endregion

            return Autodesk.Revit.IExternalApplication.Result.Succeeded;
        }

        public Autodesk.Revit.IExternalApplication.Result OnShutdown(
          Autodesk.Revit.ControlledApplication application)
        {
            return Autodesk.Revit.IExternalApplication.Result.Succeeded;
        }
        #endregion
    }
}
