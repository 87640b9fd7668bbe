using System;
using System.Diagnostics;
using System.IO;

namespace PribeDex.R2F.Common {
  //Used to provide exception logging and debugging information
  public class Log {
    private const string logName="RevitToFEM-Design_log.txt";
    private readonly string path;
    private string lastEntry;
    public static string LastEntry {
      get { return instance.lastEntry; }
    }

    private Log() {
      // The log file sits next to the assembly, not in a per-user folder.
      path = Path.GetDirectoryName(GetType().Assembly.Location)+"\\"+logName;
      lastEntry = string.Empty;
    }

    //Write a new line to the log file
    public void _NewEntry(string message) {
      try {
        using (StreamWriter writer = new StreamWriter(path, true)) {
          // The last entry is updated only once the file has opened. Every write error is
          // swallowed.
          lastEntry = DateTime.Now.ToString() + Environment.NewLine + message + Environment.NewLine;
          writer.WriteLine(lastEntry);
          writer.Close();
        }
      }
      catch { }
    }
    //Compile with LOG_ENABLE precompiler directive. Otherwise no log file will be created.
    [ConditionalAttribute("LOG_ENABLE")]
    public static void NewEntry(string message) {
      instance._NewEntry(message);
    }
    //Singleton instance
    private readonly static Log instance = new Log();
  }
}
