// Stands in for DevExpress.XtraReports.Parameters (DevExpress 21.2): a report's named parameters.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>The parameter of that name, or null.</summary>
        public Parameter this[string name]
        {
            get
            {
                foreach (var parameter in this)
                    if (string.Equals(parameter.Name, name, StringComparison.Ordinal))
                        return parameter;
                return null;
            }
        }
    }
}
