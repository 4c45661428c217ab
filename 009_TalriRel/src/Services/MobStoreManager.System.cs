using System;
using System.Data;
using System.IO;
using System.Management;
using TalriRel.Functions;
using TalriRel.Settings;

namespace NSBackOfficeService
{
    public partial class MobStoreManager
    {
        /// <summary>
        /// The identifier the setup program shows as the server's key: the BIOS serial number, else the baseboard
        /// serial number, else the product UUID, else "UNKNOWN".
        /// </summary>
        public string GetMacAddress()
        {
            string serialNumber = TryGetWmiProperty("Win32_BIOS", "SerialNumber");
            if (string.IsNullOrWhiteSpace(serialNumber))
                serialNumber = TryGetWmiProperty("Win32_BaseBoard", "SerialNumber");
            if (string.IsNullOrWhiteSpace(serialNumber))
                serialNumber = TryGetWmiProperty("Win32_ComputerSystemProduct", "UUID");
            return string.IsNullOrWhiteSpace(serialNumber) ? "UNKNOWN" : serialNumber;
        }

        private static string TryGetWmiProperty(string wmiClass, string propertyName)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT " + propertyName + " FROM " + wmiClass))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        if (mo[propertyName] != null)
                            return mo[propertyName].ToString();
                    }
                }
            }
            catch (Exception)
            {
                // No WMI here (or no such class): the caller moves on to the next source.
            }
            return null;
        }

        /// <summary>
        /// The settings set the service loaded at start under that name, written as XML with its schema, as the
        /// clients read it back with DataSet.ReadXml. Connection and Settings hold credentials and are not served;
        /// an unknown name gives null.
        /// </summary>
        public string GetServiceXml(string XmlName)
        {
            try
            {
                DataSet set;
                switch (XmlName)
                {
                    case "Queries": set = ReadXml.Queries; break;
                    case "ExternalFunctions": set = ReadXml.ExternalFunctions; break;
                    case "BackOfficeTablesSync": set = ReadXml.BackOfficeTablesSync; break;
                    case "BrowserFormats": set = ReadXml.BrowserFormats; break;
                    case "Parameters": set = ReadXml.Parameters; break;
                    default: return null;
                }
                using (var writer = new StringWriter())
                {
                    set.WriteXml(writer, XmlWriteMode.WriteSchema);
                    return writer.ToString();
                }
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetServiceXml", ex, ex.Message);
                return null;
            }
        }
    }
}
