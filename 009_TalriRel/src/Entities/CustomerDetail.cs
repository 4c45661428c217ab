/*
 * Shapes customer detail data for display as serializable tabs. A tab carries a title, an
 * orientation string, colors, and several parallel lists: header-value pairs, rows of string
 * cells, bar chart rows, and horizontal entries that each nest their own rows. None of the classes
 * holds logic, and the lists stay null until they are filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class CustomerDetail
    {
        [DataMember]
        public string Header { get; set; }

        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// This is the only constructor and it takes both values, so code that creates a detail
        /// in-process must supply a header and a value.
        /// </summary>
        public CustomerDetail(string Header, string Value)
        {
            this.Header = Header;
            this.Value = Value;
        }

    }

    [DataContract]
    public class CustomerDetailRow
    {
        [DataMember]
        public List<string> Data { get; set; }
    }


    [DataContract]
    public class CustomerDetailTab
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Orientation { get; set; }

        [DataMember]
        public List<CustomerDetail> Details { get; set; }

        [DataMember]
        public List<CustomerDetailRow> HorizontalDetails { get; set; }

        [DataMember]
        public List<CustomerDetailRow> BarChartDetails { get; set; }

        [DataMember]
        public List<CustomerHorizontalDetail> HorizontalDetailsDetails { get; set; }

        [DataMember]
        public List<String> Colors { get; set; }

    }

    public class CustomerHorizontalDetail
    {
        [DataMember]
        public List<string> Data { get; set; }

        [DataMember]
        public List<CustomerDetailRow> HorizontalDetails { get; set; }
    }
 
}
