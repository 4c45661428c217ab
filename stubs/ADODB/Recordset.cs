// Stand-in for ADODB (Microsoft ActiveX Data Objects, a COM library): the Recordset type only.
// A recordset here is the rows of a DataTable; OleDbDataAdapter.Fill reads real ADO recordsets
// only, so the SEN login path that converts one ends in an error, as it does without ADO.
using System.Data;

namespace ADODB
{
    public class Recordset
    {
        public DataTable Table { get; set; } = new DataTable();
    }
}
