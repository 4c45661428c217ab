// Stand-in for the SEN ERP's COM application server client (SasClient type library):
// the session, the server objects and the kbm memory dataset that SelreRa calls.
// The SEN application server can't be had here: a session refuses to become active, as a real
// client does when no server answers at Host:Port, so every call to the server fails there.
// kbm is a real in-memory dataset (records of named fields, nested detail sets, a data packet).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SasClient
{
    public interface ISacObject
    {
    }

    public interface SacObjectX : ISacObject
    {
        object Call(string AMethod, object[] AParams);
    }

    public class SacSessionX : ISacSession
    {
        private bool isActive;

        public string Host { get; set; }
        public int Timeout { get; set; }
        public string User { get; set; }
        public string Pass { get; set; }
        public string Application { get; set; }
        public int Port { get; set; }
        public bool LoadBalanced { get; set; }

        public bool active
        {
            get { return isActive; }
            set
            {
                if (value && !isActive)
                    throw new COMException("The SEN application server at " + Host + ":" + Port + " does not answer.");
                isActive = value;
            }
        }

        public SacObjectX CreateObject(string AClassId, bool JIT = false)
        {
            if (!isActive)
                throw new COMException("No active SEN session: " + AClassId + " can't be created.");
            throw new COMException("The SEN application server does not answer.");
        }
    }

    public interface IKbm
    {
        object AsRecordset(int AOptions);
    }

    /// <summary>Memory dataset: records of named fields, with nested detail datasets.</summary>
    public class kbm : ISasBaseDataSetX, IKbm
    {
        private readonly List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();
        private readonly Dictionary<string, kbm> details = new Dictionary<string, kbm>(StringComparer.OrdinalIgnoreCase);

        private Dictionary<string, object> Current { get; set; }

        public string Name { get; set; } = "";

        public ISasFieldX this[object Index] => new Field(this, Convert.ToString(Index));

        /// <summary>A field of the current record.</summary>
        private class Field : ISasFieldX
        {
            private readonly kbm owner;
            private readonly string name;

            public Field(kbm owner, string name)
            {
                this.owner = owner;
                this.name = name;
            }

            public object Value
            {
                get { return owner.Current != null && owner.Current.TryGetValue(name, out var v) ? v : DBNull.Value; }
                set
                {
                    if (owner.Current == null)
                        throw new InvalidOperationException("kbm: no current record; call Insert first.");
                    owner.Current[name] = value;
                }
            }
        }

        public kbm Detail(string DetailName)
        {
            if (!details.TryGetValue(DetailName, out var detail))
                details[DetailName] = detail = new kbm { Name = DetailName };
            return detail;
        }

        public void Insert()
        {
            Current = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            records.Add(Current);
        }

        public void Post()
        {
            Current = null;
        }

        /// <summary>The records and details as one packet (an object[]: name, records, details).</summary>
        public object DataPacket
        {
            get
            {
                var detailPackets = new List<object>();
                foreach (var detail in details.Values)
                    detailPackets.Add(detail.DataPacket);
                return new object[] { Name, records.ConvertAll(r => new Dictionary<string, object>(r)), detailPackets };
            }
            set
            {
                records.Clear();
                details.Clear();
                Current = null;
                if (!(value is object[] packet) || packet.Length < 3)
                    return;
                Name = packet[0] as string ?? "";
                foreach (var record in (List<Dictionary<string, object>>)packet[1])
                    records.Add(new Dictionary<string, object>(record, StringComparer.OrdinalIgnoreCase));
                foreach (object[] detailPacket in (List<object>)packet[2])
                    Detail((string)detailPacket[0]).DataPacket = detailPacket;
                Current = records.Count > 0 ? records[records.Count - 1] : null;
            }
        }

        public object AsRecordset(int AOptions)
        {
            var recordset = new ADODB.Recordset();
            recordset.Table.TableName = Name;
            foreach (var record in records)
            {
                var row = recordset.Table.NewRow();
                foreach (var field in record)
                {
                    if (!recordset.Table.Columns.Contains(field.Key))
                        recordset.Table.Columns.Add(field.Key, typeof(object));
                    row[field.Key] = field.Value ?? DBNull.Value;
                }
                recordset.Table.Rows.Add(row);
            }
            return recordset;
        }
    }
}
