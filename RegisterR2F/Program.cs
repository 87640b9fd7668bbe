/*
 * Registers or unregisters a Revit add-in for one installed Revit product by writing or deleting a
 * manifest file in that product's all-users add-in folder. Main parses the arguments and, when
 * they are valid, first deletes any existing manifest. For an install it then builds and saves a
 * fresh one, so a repeated install replaces the entry rather than adding a second. Errors are
 * written to a temporary log file, and the exit code reports success or failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.RevitAddIns;

namespace RegisterR2F
{
    internal class Program
    {
        #region Private Constants

        private const string ASSEMBLY_KEY    = "Assembly";
        private const string CLASS_NAME      = "ClassName";
        private const string FILE_NAME       = "PribeDex.R2F.addin";
        private const string APPLICATION_NAME = "Revit To FEM-Design";

        /// <summary>
        /// These are returned from Main as the process exit code.
        /// </summary>
        private const int FAILED  = -1;
        private const int SUCCEEDED = 0;

        #endregion Private Constants

        /// <summary>
        /// Accepts one argument (the Revit product text, for uninstall) or three (product text,
        /// class name and assembly path, for install). Any other count, or any exception, is logged
        /// and gives FAILED.
        /// </summary>
        private static int Main(string[] args)
        {
            try
            {
                var install = true;
                if (args.Length == 0) {
                    PostErrorMessage("Missing arguments!");
                    return FAILED;
                }

                Program.Arguments arguments;
                if (args.Length == 1)
                {
                    // With one argument the add-in is uninstalled: its manifest is only removed.
                    arguments = new Program.Arguments(args[0]);
                    install = false;
                }
                else if (args.Length == 3)
                {
                    arguments = new Program.Arguments(args[0], args[1], args[2]);
                }
                else
                {
                    PostErrorMessage("Invalid arguments!");
                    return FAILED;
                }

                // This runs in both modes. If no product matches, it returns false without
                // logging, and for an install Add then reports the missing version.
                Remove(arguments);

                // An install then writes the new manifest; an uninstall is done.
                return install ? (Add(arguments) ? SUCCEEDED : FAILED) : SUCCEEDED;
           }
            catch (Exception exception) {
                PostErrorMessage(exception.Message);
            }
            return FAILED;
        }

        private static bool Add(Arguments arguments)
        {
            var products = RevitProductUtility.GetAllInstalledRevitProducts();

            // Takes the first installed product whose Name contains the argument as a substring,
            // so "2022" matches a product whose name holds that text.
            var product = products.Find(x => x.Name.Contains(arguments.Revit));
            if (null == product) {
                PostErrorMessage($"Revit version: \"{arguments.Revit}\" is not installed!");
                return false;
            }

            var manifest    = new RevitAddInManifest();

            // Arguments stores the class name before the assembly, but this constructor takes the
            // assembly path first and the class name second.
            var application = new RevitAddInApplication(APPLICATION_NAME, arguments.Assembly, new Guid("dc514f4f-e01c-4f78-9782-aa9a79348aeb"), arguments.ClassName, "VALNOZO");
            manifest.AddInApplications.Add(application);

            // The file name is fixed, so each product folder holds at most one manifest from this
            // tool, and Remove finds it at the same path.
            var fileName = Path.Combine(product.AllUsersAddInFolder, FILE_NAME);
            Console.WriteLine(fileName);
            manifest.SaveAs(fileName);
            return true;
        }

        /// <summary>
        /// Uses the same product lookup as Add. Returns true whenever the product exists, whether
        /// or not there was a manifest to delete.
        /// </summary>
        private static bool Remove(Arguments arguments)
        {
            var products = RevitProductUtility.GetAllInstalledRevitProducts();

            var product = products.Find(x => x.Name.Contains(arguments.Revit));
            if (null == product)
            {
                return false;
            }

            var fileName = Path.Combine(product.AllUsersAddInFolder, FILE_NAME);
            if (File.Exists(fileName)) {
                File.Delete(fileName);
            }

            return true;
        }

        /// <summary>
        /// Holds the values in command-line order: Revit product text, class name, assembly path.
        /// </summary>
        private struct Arguments
        {
            public readonly string Revit;
            public readonly string ClassName;
            public readonly string Assembly;

            public Arguments(string revit, string className, string assembly)
            {
                Revit = revit;
                ClassName = className;
                Assembly = assembly;
            }

            /// <summary>
            /// The uninstall form needs only the product text, so the class name and assembly stay
            /// empty.
            /// </summary>
            public Arguments(string revit) {
                Revit = revit;
                ClassName = string.Empty;
                Assembly = string.Empty;
            }
        }

        /// <summary>
        /// Overwrites any earlier log with only the latest message, then passes the log path to
        /// Process.Start to open it.
        /// </summary>
        private static void PostErrorMessage(string message)
        {
            var file = Path.Combine(Path.GetTempPath(), "Revit To FEM-Design Error Log.txt");
            File.WriteAllText(file, "Error: " + message);
            Process.Start(file);
        }
    }
}
