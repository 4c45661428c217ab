// Stand-in for CrystalDecisions.Shared (Crystal Reports runtime, not served by NuGet):
// the export options, format/destination kinds and parameter fields that the parts' printing code sets and reads.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat,
        HTML,
        HTML32,
        HTML40
    }

    public enum ExportDestinationType
    {
        DiskFile,
        Disk,
        ApplicationWindow
    }

    public enum ParameterValueKind
    {
        StringParameter,
        NumberParameter,
        DateParameter,
        DateTimeParameter
    }

    /// <summary>Format options of an export; the callers only hand them on.</summary>
    public class HTMLFormatOptions
    {
    }

    /// <summary>Disk destination of an export; the callers only create it.</summary>
    public class DiskFileDestinationOptions
    {
    }

    public class ExportOptions
    {
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public object FormatOptions { get; set; }
    }

    public class ParameterField
    {
        public string Name { get; set; }
        public string PromptText { get; set; }
        public string ReportName { get; set; }
        public ParameterValueKind ParameterValueType { get; set; }
        public object CurrentValue { get; set; }
    }

    public class ParameterFields
    {
        private readonly List<ParameterField> fields = new List<ParameterField>();

        public int Count => fields.Count;

        public ParameterField this[int index] => fields[index];

        internal void Add(ParameterField field) => fields.Add(field);

        internal void Clear() => fields.Clear();
    }
}
