/*
 * Loads the add-in assembly named by the first argument and starts every concrete
 * IExternalApplication in it against one shared ControlledApplication, so that PrintUserInterface
 * lists what all of them registered together. With a second argument it builds the SampleDocument
 * model, runs that command's Execute on it, and keeps pumping window messages while any form is
 * visible. When no form is visible it prints the elements the document was asked to show. The exit
 * code is 0 on success, 1 for missing arguments or an unknown command, and 2 when the command
 * returns Failed.
 */
using System;
using System.Reflection;
using System.Threading;
using Form = System.Windows.Forms.Form;
using Autodesk.Revit;

namespace RevitHost
{
    /// <summary>
    /// Does Revit's part for an add-in: loads it, calls OnStartup and shows what it built, then
    /// runs a command by its class name on the sample document, as a button press does.
    /// Usage: RevitHost &lt;add-in assembly&gt; [&lt;command class name&gt;]
    /// </summary>
    internal class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // Without an assembly path nothing can be loaded, so this returns 1 before any work.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: RevitHost <add-in assembly> [<command class name>]");
                return 1;
            }

            Assembly addIn = Assembly.LoadFrom(args[0]);
            // Like Revit, look for an add-in's dependencies in its own folder, whatever version
            // they were asked for in.
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
            {
                // Only the simple name of the request is used: a request for any version of Foo
                // maps to Foo.dll beside the add-in, and a missing file gives null so that the
                // normal load failure follows.
                string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(addIn.Location), new AssemblyName(e.Name).Name + ".dll");
                return System.IO.File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            ControlledApplication controlledApplication = new ControlledApplication();
            // Every concrete class that implements IExternalApplication is created through its
            // parameterless constructor, and all of them receive the same controlledApplication.
            foreach (Type type in addIn.GetTypes())
            {
                if (typeof(IExternalApplication).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    try
                    {
                        IExternalApplication application = (IExternalApplication)Activator.CreateInstance(type);
                        Console.WriteLine(type.FullName + ".OnStartup: " + application.OnStartup(controlledApplication));
                    }
                    catch (Exception exception)
                    {
                        // Activator wraps a throwing constructor in TargetInvocationException, so
                        // GetBaseException reports the inner cause; one failing application does
                        // not stop the others from starting.
                        Console.WriteLine(type.FullName + ".OnStartup failed: " + exception.GetBaseException().Message);
                    }
                }
            }
            PrintUserInterface(controlledApplication);

            // With only the assembly argument, the run ends after the interface listing.
            if (args.Length < 2)
                return 0;

            Document document = SampleDocument.Create();
            // CreateInstance looks the class up by its full name and gives null when the assembly
            // has no type of that name, which leads to exit code 1 below.
            IExternalCommand command = (IExternalCommand)addIn.CreateInstance(args[1]);
            if (null == command)
            {
                Console.Error.WriteLine("No command " + args[1] + " in " + args[0]);
                return 1;
            }
            // The message starts empty, so the parentheses are printed only when the command sets
            // a message.
            string message = string.Empty;
            IExternalCommand.Result result = command.Execute(new ExternalCommandData(new Autodesk.Revit.Application(document)), ref message, new ElementSet());
            Console.WriteLine(args[1] + ": " + result + (string.Empty == message ? string.Empty : " (" + message + ")"));

            // A modeless window of the add-in keeps Revit's message loop going until it is closed.
            while (AnyFormVisible())
            {
                // DoEvents lets the add-in's forms handle their messages, and the 20 ms sleep
                // keeps the loop from spinning a core while it waits.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            // This runs only after every form is hidden, so elements that a dialog asked to show
            // are listed too.
            foreach (Element shown in document.ShownElements)
            {
                Console.WriteLine("Shown element: " + shown.Id.Value + " " + shown.Name);
            }
            // Only Failed maps to 2; Succeeded and Cancelled both end with 0.
            return IExternalCommand.Result.Failed == result ? 2 : 0;
        }

        /// <summary>
        /// A form that is still open but hidden does not count, so hiding a window ends the wait
        /// just as closing it does.
        /// </summary>
        private static bool AnyFormVisible()
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form.Visible)
                    return true;
            }
            return false;
        }

        private static void PrintUserInterface(ControlledApplication application)
        {
            foreach (MenuItem menu in application.TopMenus)
            {
                PrintMenu(menu, "Menu ");
            }
            foreach (Toolbar toolbar in application.Toolbars)
            {
                Console.WriteLine("Toolbar " + toolbar.Name + " (image " + toolbar.Image + ")");
                foreach (ToolbarItem item in toolbar.Items)
                {
                    // A toolbar item has no class of its own; it prints the class of the MenuItem
                    // it was made from.
                    Console.WriteLine("  [" + item.ImageIndex + "] " + item.ItemText + " - " + item.ToolTip + " -> " + item.MenuItem.ClassName);
                }
            }
            foreach (RibbonPanel panel in application.GetRibbonPanels())
            {
                Console.WriteLine("Ribbon panel " + panel.Name);
                foreach (RibbonItem item in panel.Items)
                {
                    Console.WriteLine("  " + item.ItemText + (null == item.ToolTip ? string.Empty : " - " + item.ToolTip) +
                        (item is PushButton ? " -> " + ((PushButton)item).ClassName : string.Empty));
                    // A pulldown's buttons are printed one level deeper, under the pulldown's
                    // line.
                    if (item is PulldownButton)
                    {
                        foreach (PushButton button in ((PulldownButton)item).Items)
                        {
                            Console.WriteLine("    " + button.ItemText + " - " + button.ToolTip + " -> " + button.ClassName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the top call passes "Menu "; each deeper call strips it and adds two spaces. For
        /// example, top "Menu R2F" prints its children with two spaces of indent and its
        /// grandchildren with four.
        /// </summary>
        private static void PrintMenu(MenuItem menu, string indent)
        {
            Console.WriteLine(indent + menu.Name + (null == menu.ClassName ? string.Empty : " -> " + menu.ClassName));
            foreach (MenuItem item in menu.Items)
            {
                PrintMenu(item, "  " + indent.Replace("Menu ", string.Empty));
            }
        }
    }
}
