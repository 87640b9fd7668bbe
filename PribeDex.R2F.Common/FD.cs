/*
 * Finds where FEM-Design versions are installed and where their Revit mapping formats live, and
 * starts FEM-Design on a generated script. GetInstallDirectory reads inst_dir from the machine
 * registry, trying the native key first and the Wow6432Node key second. IsVersionInstalled and
 * GetOldFormatsDirectory build on that lookup. GetNewFormatsDirectory instead uses a folder under
 * common application data. Launch first writes an XML fdscript through CreateLaunchScript, then
 * passes that script's path to fd3dstruct.exe after the /s switch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using Microsoft.Win32;

namespace PribeDex.R2F.Common
{
  public static class FD
  {

    #region Properties

    public enum Version { FD800 = 0, FD900 = 1, FD1000 = 2 }; 

    #endregion

    #region Constants

    const string FDScriptName = @"\RevitImport.fdscript";

    #endregion

    #region Public Methods

    /// <summary>
    /// The whole "/s path" argument is wrapped in one pair of quotes. The script, its log and the
    /// saved .str model are all written into fdInstallDir.
    /// </summary>
    public static void Launch(string fdInstallDir, string fileName)
    {
      // Launch FEM-Design with script
      Process.Start(fdInstallDir + @"\fd3dstruct.exe", "\"" + "/s " + CreateLaunchScript(fileName, fdInstallDir) + " \"");
    }

    public static bool IsVersionInstalled(Version version)
    {
      string installDir;
      return GetInstallDirectory(version, out installDir);
    }

    /// <summary>
    /// Returns true only when inst_dir is present and that folder exists. installDir is empty when
    /// no key or value is found, but it keeps the registry path when the folder is missing.
    /// </summary>
    public static bool GetInstallDirectory(Version version, out string installDir)
    {
      RegistryKey fdReg = null;
      // Only FD800 and FD900 have keys here; any other version leaves fdReg null, so the method
      // returns false.
      switch (version)
      {
        case Version.FD800:
          fdReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PribeDex\FEM-Design_8.0", false);
          if (null == fdReg)
            fdReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PribeDex\FEM-Design_8.0", false);
          break;
        case Version.FD900:
          fdReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\PribeDex\FEM-Design_9.0", false);
          if (null == fdReg)
            fdReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\PribeDex\FEM-Design_9.0", false);
          break;
      }

      installDir = string.Empty;
      if (null == fdReg)
        return false;

      // GetValue returns the "-" default when inst_dir is absent, so "-" marks a missing value.
      object value = fdReg.GetValue("inst_dir", "-");
      fdReg.Close();
      if ("-" == value.ToString())
        return false;

      installDir = value.ToString();
      return Directory.Exists(installDir);
    }

    /// <summary>
    /// For FD800 and FD900 this returns true even without an installation, because the folder is
    /// created when absent. Other versions return false with an empty path.
    /// </summary>
    public static bool GetNewFormatsDirectory(Version version, out string formatsDir)
    {
      const string v90 = @"PribeDex\FEM-Design 9.0\Formats\Revit";
      const string v80 = @"PribeDex\FEM-Design 8.0\Formats\Revit";
      string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

      formatsDir = string.Empty;
      switch (version)
      {
          case Version.FD800:
              formatsDir = Path.Combine(dir, v80);
              break;
          case Version.FD900:
              formatsDir = Path.Combine(dir, v90);
              break;
          default:
              return false;
      }

      if (!Directory.Exists(formatsDir))
          Directory.CreateDirectory(formatsDir);

      return true;
    }

    /// <summary>
    /// Example: an install folder X gives X\FORMATS. A false result can still leave formatsDir
    /// holding the install folder path.
    /// </summary>
    public static bool GetOldFormatsDirectory(Version version, out string formatsDir)
    {
      formatsDir = string.Empty;
      
      if (!(GetInstallDirectory(version, out formatsDir)))
        return false;

      formatsDir += @"\FORMATS";

      return Directory.Exists(formatsDir);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Overwrites any earlier RevitImport.fdscript in saveScriptPath. SecurityElement.Escape
    /// replaces XML special characters so the paths stay valid element text. The script opens
    /// fileToOpen, saves the model as RevitImport.str beside the script, pauses, then ends the
    /// session.
    /// </summary>
    private static string CreateLaunchScript(string fileToOpen, string saveScriptPath)
    {
      string fdScriptPath = saveScriptPath + FDScriptName;

      // Revit import script
      StreamWriter wr = new StreamWriter(fdScriptPath);
      wr.WriteLine(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
      wr.WriteLine(@"<fdscript xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""fdscript.xsd"">");
      wr.WriteLine("\t" + @"<fdscriptheader>");
      wr.WriteLine("\t\t" + @"<title>Revit to FEM-Design import script</title>");
      wr.WriteLine("\t\t" + @"<version>1.0</version>");
      wr.WriteLine("\t\t" + @"<module>SFRAME</module>");
      wr.WriteLine("\t\t" + @"<logfile>{0}</logfile>", SecurityElement.Escape(saveScriptPath + @"\RevitImport.log"));
      wr.WriteLine("\t" + @"</fdscriptheader>");
      wr.WriteLine("\t" + @"<cmdopen command=""; CXL CS2SHELL OPEN"">");
      wr.WriteLine("\t\t" + @"<filename>{0}</filename>", SecurityElement.Escape(fileToOpen));
      wr.WriteLine("\t" + @"</cmdopen>");
      wr.WriteLine("\t" + @"<cmdsave command=""; CXL CS2SHELL SAVE"">");
      // write to file
      string savedAnalyticalModel = saveScriptPath + @"\RevitImport.str";
      wr.WriteLine("\t\t" + @"<filename>{0}</filename>", SecurityElement.Escape(savedAnalyticalModel));
      wr.WriteLine("\t" + @"</cmdsave>");
      wr.WriteLine("\t" + @"<cmdpause/>");
      wr.WriteLine("\t" + @"<cmdendsession/>");
      wr.WriteLine(@"</fdscript>");
      wr.Close();
      return fdScriptPath;
    }

    #endregion
  }
}
