/*
 * Holds one reported problem about an element: its id, category, type and problem text, all fixed
 * by the constructor and read through get-only properties.
 */
namespace PribeDex.R2F.Common {
  //Store the problem string and elementId associated with it
  public class ReportResult {
    private int elementId;
    private string category;
    private string type;
    private string problem;
    public int ElementId {
      get { return elementId; }
    }
    public string Category {
      get { return category; }
    }
    public string Problem {
      get { return problem; }
    }
    public string Type {
      get { return type; }
    }
    public ReportResult(int id, string category, string type, string problem) {
      this.elementId = id;
      this.category = category;
      this.type = type;
      this.problem = problem;
    }
  }
}
