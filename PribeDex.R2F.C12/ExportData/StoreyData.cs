/*
 * Holds one storey's name and elevation as two plain settable properties.
 */
namespace PribeDex.R2F.C12.ExportData
{
    public class StoreyData
    {
        public double Elevation { get; set; }
        public string Name { get; set; }
    }
}
