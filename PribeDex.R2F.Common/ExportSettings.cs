/*
 * Keeps the per-element export options in one in-memory collection, which is filled from the XML
 * file when the object is built and written back only when Save is called. ElementSettings walks
 * the seven settings in a fixed order and Find picks one by Name. Both return the live objects, so
 * changing their Options changes what Save writes. Save and Load use the same serializer type and
 * Unicode encoding, and both report failure as false instead of throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PribeDex.R2F.Common {

  /// <summary>
  /// Per-user export options are stored as XML under ApplicationData\PribeDex\R2F. Values loaded
  /// from the file replace the defaults.
  /// </summary>
  public class ExportSettings {
    private const string FILE_NAME = "ExportSettingsFD.xml";
    private readonly string FILE_PATH;
    private readonly string FULL_FILE_PATH;

    public SettingsCollection Settings {
      get { return settings; }
    }
    
    private SettingsCollection settings = new SettingsCollection();

    public ExportSettings()
    {
      FILE_PATH = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),@"PribeDex\R2F");
      FULL_FILE_PATH = Path.Combine(FILE_PATH, FILE_NAME);
      Load();
    }

    /// <summary>
    /// The order here is the order in which the dialog lays out its groups.
    /// </summary>
    public IEnumerable<ElementSetting> ElementSettings() {
      yield return settings.Wall;
      yield return settings.Floor;
      yield return settings.Beam;
      yield return settings.Column;
      yield return settings.ContinuousFooting;
      yield return settings.IsolatedFooting;
      yield return settings.BoundaryCondition;
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so a group named "Boundary Condition" must keep its
    /// space; no match gives false and a null setting.
    /// </summary>
    public bool Find(string name, out ElementSetting setting) {
      foreach (ElementSetting es in ElementSettings()) {
        if (es.Name == name) {
          setting = es;
          return true;
        }
      }
      setting = null;
      return false;
    }

    public bool Save() {
      try {
        Directory.CreateDirectory(FILE_PATH);
        // Passing false truncates any old file, and the Unicode encoding must stay the same as in
        // Load.
        using (TextWriter writer = new StreamWriter(FULL_FILE_PATH, false, System.Text.Encoding.Unicode)) {
          XmlSerializer xmlSer = new XmlSerializer(typeof(SettingsCollection));
          xmlSer.Serialize(writer, settings);
        }
      } catch {
        return false;
      }
      return true;
    }

    public bool Load() {
      // A missing or unreadable file leaves the current collection in place; when called from the
      // constructor, that collection holds the defaults.
      if (!File.Exists(FULL_FILE_PATH)) {
        return false;
      }
      try {
        using (TextReader reader = new StreamReader(FULL_FILE_PATH, System.Text.Encoding.Unicode)) {
          XmlSerializer xmlSer = new XmlSerializer(typeof(SettingsCollection));
          settings = xmlSer.Deserialize(reader) as SettingsCollection;
        }
      } catch {
        return false;
      }
      return true;
    }

    public class ElementSetting {

      public string Name;
      /// <summary>
      /// Index 0 is export, 1 is don't export when the material is missing, and 2 is warn when it
      /// is missing; the constructors give a count of 1 or 3.
      /// </summary>
      public List<bool> Options;

      /// <summary>
      /// XmlSerializer needs this parameterless constructor to rebuild settings from the file.
      /// </summary>
      public ElementSetting() { }

      public ElementSetting(string name, bool export) {
        Name = name;
        Options = new List<bool>();
        Options.Add(export);
      }

      public ElementSetting(string name, bool export, bool noExportMissingMaterial, bool warnMissingMaterial) {
        Name = name;
        Options = new List<bool>();
        Options.Add(export);
        Options.Add(noExportMissingMaterial);
        Options.Add(warnMissingMaterial);
      }

      /// <summary>
      /// Read-only access; for Wall, whose count is 1, index 1 throws.
      /// </summary>
      public bool this[int index] {
        get {
          if (index > -1 && index < Options.Count) {
            return Options[index];
          } else {
            throw new IndexOutOfRangeException("Index must be in range 0 - " + Options.Count.ToString());
          }
        }
      }
           
    }

    public class SettingsCollection {
      public ElementSetting Wall = new ElementSetting("Wall", true);
      public ElementSetting Floor = new ElementSetting("Floor", true);
      public ElementSetting BoundaryCondition = new ElementSetting("Boundary Condition", true);
      public ElementSetting Beam = new ElementSetting("Beam", true, false, true);
      public ElementSetting Column = new ElementSetting("Column", true, false, true);
      public ElementSetting ContinuousFooting = new ElementSetting("Continuous Footing", true, false, true);
      public ElementSetting IsolatedFooting = new ElementSetting("Isolated Footing", true, false, true);
     }
  }
}
