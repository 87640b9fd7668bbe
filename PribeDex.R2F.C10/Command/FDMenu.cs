/*
 * Builds the add-in's ribbon panel when Revit starts. OnStartup reuses a panel with the same name,
 * adding a separator, or creates a new one. It then adds an Export pulldown holding the file
 * export and one launch button per installed FEM-Design version, a stacked mapping and settings
 * pair, and a Help pulldown with about and user manual. Each button pairs this assembly's location
 * with a command's static ClassName, so those properties must match real command types. Images
 * come from embedded bitmaps converted through PNG streams.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Autodesk.Revit;
using PribeDex.R2F.Common;

namespace PribeDex.R2F.C10.Command
{
    public class FDMenu : IExternalApplication
    {
        /// <summary>
        /// Matching this against existing panel names lets the add-in join a panel of that name
        /// instead of creating a duplicate.
        /// </summary>
        private const string PRIBEDEX = "PribeDex FEM-Design";
        private const string FD_BUTTON = "Export";
        private const string FD_BUTTON_TOOLTIP = "Export to FEM-Design";

        IExternalApplication.Result IExternalApplication.OnStartup(ControlledApplication application)
        {
            string assemblyPath = GetType().Assembly.Location;

            RibbonPanel panel = null;
            foreach (RibbonPanel existingPanel in application.GetRibbonPanels())
            {
                if (PRIBEDEX == existingPanel.Name)
                {
                    panel = existingPanel;
                    // The separator sets these buttons apart from whatever the reused panel
                    // already holds.
                    panel.AddSeparator();
                    break;
                }
            }

            if (panel == null)
            {
                panel = application.CreateRibbonPanel(PRIBEDEX);
            }

            // Any image whose conversion fails comes back null, and that null is assigned to the
            // button.
            BitmapImage exportImage = GetBitmapImage(Properties.Resources.fd_logo_32);
            BitmapImage fd8Image = GetBitmapImage(Properties.Resources.fd8_logo_32);
            BitmapImage fd9Image = GetBitmapImage(Properties.Resources.fd9_logo_32);
            BitmapImage pulldownImage = GetBitmapImage(Properties.Resources.fd_32);

            // The pulldown's name, FD_BUTTON, is also the key AddToPulldown uses below to place
            // items in it.
            PulldownButton exportPulldown = panel.AddPulldownButton(FD_BUTTON, FD_BUTTON);
            exportPulldown.ToolTip = FD_BUTTON_TOOLTIP;
            exportPulldown.LargeImage = pulldownImage;
            exportPulldown.Image = pulldownImage;

            PushButton button = panel.AddToPulldown(FD_BUTTON, R2FExportCmd.Text, assemblyPath, R2FExportCmd.ClassName);
            button.ToolTip = R2FExportCmd.ToolTip;
            button.LargeImage = exportImage;

            // Launch buttons are chosen only here at startup, so a version installed later gets no
            // button until OnStartup runs again.
            if (FD.IsVersionInstalled(FD.Version.FD800))
            {
                PushButton launch800Button = panel.AddToPulldown(FD_BUTTON, R2FLaunch800Cmd.Text, assemblyPath, R2FLaunch800Cmd.ClassName);
                launch800Button.ToolTip = R2FLaunch800Cmd.ToolTip;
                launch800Button.LargeImage = fd8Image;
            }

            if (FD.IsVersionInstalled(FD.Version.FD900))
            {
                PushButton launch900Button = panel.AddToPulldown(FD_BUTTON, R2FLaunch900Cmd.Text, assemblyPath, R2FLaunch900Cmd.ClassName);
                launch900Button.ToolTip = R2FLaunch900Cmd.ToolTip;
                launch900Button.LargeImage = fd9Image;
            }

            PushButtonData mappingData = new PushButtonData(FDMappingCmd.Name, FDMappingCmd.Text, assemblyPath, FDMappingCmd.ClassName);
            PushButtonData settingsData = new PushButtonData(FDSettingsCmd.Name, FDSettingsCmd.Text, assemblyPath, FDSettingsCmd.ClassName);
            // The two stacked buttons share one slot, each built from its command's Name, Text and
            // ClassName.
            panel.AddStackedButtons(mappingData, settingsData);
            panel.AddSeparator();

            string helpButton = "Help";
            PulldownButton helpPulldown = panel.AddPulldownButton(helpButton, helpButton);
            helpPulldown.ToolTip = helpButton;

            button = panel.AddToPulldown(helpButton, AboutCmd.Text, assemblyPath, AboutCmd.ClassName);
            button.ToolTip = AboutCmd.ToolTip;
            button = panel.AddToPulldown(helpButton, UserManualCmd.Text, assemblyPath, UserManualCmd.ClassName);
            button.ToolTip = UserManualCmd.ToolTip;

            return IExternalApplication.Result.Succeeded;
        }

        IExternalApplication.Result IExternalApplication.OnShutdown(ControlledApplication application)
        {
            return IExternalApplication.Result.Succeeded;
        }

        /// <summary>
        /// Converts a GDI bitmap to a WPF BitmapImage by writing it as PNG into a memory stream and
        /// loading the image from that stream; returns null on any exception.
        /// </summary>
        private static BitmapImage GetBitmapImage(System.Drawing.Bitmap bitmap)
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                // Saving leaves the position at the end; the image is read from the start.
                stream.Position = 0;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
            catch
            {
                return null;
            }
        }
    }
}
