// Stand-in for the command and start-up part of the Revit 2009/2010 API (namespace Autodesk.Revit):
// external commands and applications, and the menus, toolbars and ribbon panels an add-in adds at
// start-up. Revit is a host program and is not rebuilt: these record what the add-in adds, so that
// a host can list it and press a button by its class name.
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Autodesk.Revit
{
    public interface IExternalCommand
    {
        enum Result
        {
            Failed = -1,
            Succeeded = 0,
            Cancelled = 1
        }

        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        enum Result
        {
            Failed = -1,
            Succeeded = 0,
            Cancelled = 1
        }

        Result OnStartup(ControlledApplication application);

        Result OnShutdown(ControlledApplication application);
    }

    public class ExternalCommandData
    {
        private readonly Application application;

        public ExternalCommandData(Application application)
        {
            this.application = application;
        }

        public Application Application
        {
            get { return application; }
        }
    }

    /// <summary>
    /// A menu, or a button that runs the command ClassName from AssemblyPath.
    /// </summary>
    public class MenuItem
    {
        public enum MenuType
        {
            AsMenu,
            AsButton,
            AsSeparator
        }

        private readonly MenuType type;
        private readonly string name;
        private readonly string assemblyPath;
        private readonly string className;
        private readonly List<MenuItem> items = new List<MenuItem>();

        internal MenuItem(MenuType type, string name, string assemblyPath, string className)
        {
            this.type = type;
            this.name = name;
            this.assemblyPath = assemblyPath;
            this.className = className;
        }

        public MenuType Type
        {
            get { return type; }
        }

        public string Name
        {
            get { return name; }
        }

        public string AssemblyPath
        {
            get { return assemblyPath; }
        }

        public string ClassName
        {
            get { return className; }
        }

        public List<MenuItem> Items
        {
            get { return items; }
        }

        public MenuItem Append(MenuType type, string name)
        {
            return Append(type, name, null, null);
        }

        public MenuItem Append(MenuType type, string name, string assemblyPath, string className)
        {
            MenuItem item = new MenuItem(type, name, assemblyPath, className);
            items.Add(item);
            return item;
        }
    }

    public class ToolbarItem
    {
        public enum ToolbarItemType
        {
            Button,
            Separator
        }

        private readonly MenuItem menuItem;

        internal ToolbarItem(MenuItem menuItem)
        {
            this.menuItem = menuItem;
        }

        public MenuItem MenuItem
        {
            get { return menuItem; }
        }

        public ToolbarItemType ItemType;
        public string ItemText;
        public string StatusbarTip;
        public string ToolTip;
        /// <summary>
        /// The slice of the toolbar's image strip that shows on the button.
        /// </summary>
        public uint ImageIndex;
    }

    public class Toolbar
    {
        private readonly List<ToolbarItem> items = new List<ToolbarItem>();

        public string Name;
        /// <summary>
        /// The path of the bitmap that holds the buttons' images side by side.
        /// </summary>
        public string Image;

        public List<ToolbarItem> Items
        {
            get { return items; }
        }

        public ToolbarItem AddItem(MenuItem menuItem)
        {
            ToolbarItem item = new ToolbarItem(menuItem);
            items.Add(item);
            return item;
        }
    }

    public class PushButtonData
    {
        public readonly string Name;
        public readonly string Text;
        public readonly string AssemblyName;
        public readonly string ClassName;

        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name;
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }
    }

    public class RibbonItem
    {
        private readonly string name;
        private readonly string itemText;
        private object image;
        private object largeImage;

        internal RibbonItem(string name, string itemText)
        {
            this.name = name;
            this.itemText = itemText;
        }

        public string Name
        {
            get { return name; }
        }

        public string ItemText
        {
            get { return itemText; }
        }

        public string ToolTip;

        // The images are kept untyped so that this class loads where WPF is missing.
        public ImageSource Image
        {
            get { return (ImageSource)image; }
            set { image = value; }
        }

        public ImageSource LargeImage
        {
            get { return (ImageSource)largeImage; }
            set { largeImage = value; }
        }
    }

    public class PushButton : RibbonItem
    {
        private readonly string assemblyName;
        private readonly string className;

        internal PushButton(PushButtonData data)
            : base(data.Name, data.Text)
        {
            assemblyName = data.AssemblyName;
            className = data.ClassName;
        }

        public string AssemblyName
        {
            get { return assemblyName; }
        }

        public string ClassName
        {
            get { return className; }
        }
    }

    public class PulldownButton : RibbonItem
    {
        private readonly List<PushButton> items = new List<PushButton>();

        internal PulldownButton(string name, string text)
            : base(name, text)
        {
        }

        public List<PushButton> Items
        {
            get { return items; }
        }
    }

    public class RibbonPanel
    {
        private readonly string name;
        private readonly List<RibbonItem> items = new List<RibbonItem>();

        internal RibbonPanel(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public List<RibbonItem> Items
        {
            get { return items; }
        }

        public void AddSeparator()
        {
            items.Add(new RibbonItem(string.Empty, "----"));
        }

        public PulldownButton AddPulldownButton(string name, string text)
        {
            PulldownButton pulldown = new PulldownButton(name, text);
            items.Add(pulldown);
            return pulldown;
        }

        /// <summary>
        /// Adds a button to the pulldown of that name on this panel.
        /// </summary>
        public PushButton AddToPulldown(string pulldownName, string text, string assemblyName, string className)
        {
            PulldownButton pulldown = items.Find(delegate(RibbonItem item) { return item is PulldownButton && item.Name == pulldownName; }) as PulldownButton;
            if (null == pulldown)
                throw new ArgumentException("No pulldown named " + pulldownName);
            PushButton button = new PushButton(new PushButtonData(text, text, assemblyName, className));
            pulldown.Items.Add(button);
            return button;
        }

        public List<RibbonItem> AddStackedButtons(PushButtonData first, PushButtonData second)
        {
            List<RibbonItem> buttons = new List<RibbonItem>();
            buttons.Add(new PushButton(first));
            buttons.Add(new PushButton(second));
            items.AddRange(buttons);
            return buttons;
        }
    }

    /// <summary>
    /// What an external application gets at start-up.
    /// </summary>
    public class ControlledApplication
    {
        private readonly List<MenuItem> topMenus = new List<MenuItem>();
        private readonly List<Toolbar> toolbars = new List<Toolbar>();
        private readonly List<RibbonPanel> ribbonPanels = new List<RibbonPanel>();

        public List<MenuItem> TopMenus
        {
            get { return topMenus; }
        }

        public List<Toolbar> Toolbars
        {
            get { return toolbars; }
        }

        public void GetAllTopMenus(ref Collections.Array menus)
        {
            foreach (MenuItem menu in topMenus)
            {
                menus.Append(menu);
            }
        }

        /// <summary>
        /// The stub only keeps the new menu in TopMenus for a host to list; in Revit, CreateTopMenu
        /// also puts the menu on Revit's main menu bar.
        /// </summary>
        public MenuItem CreateTopMenu(string name)
        {
            MenuItem menu = new MenuItem(MenuItem.MenuType.AsMenu, name, null, null);
            topMenus.Add(menu);
            return menu;
        }

        public Toolbar CreateToolbar()
        {
            Toolbar toolbar = new Toolbar();
            toolbars.Add(toolbar);
            return toolbar;
        }

        public List<RibbonPanel> GetRibbonPanels()
        {
            return ribbonPanels;
        }

        public RibbonPanel CreateRibbonPanel(string name)
        {
            RibbonPanel panel = new RibbonPanel(name);
            ribbonPanels.Add(panel);
            return panel;
        }
    }
}
