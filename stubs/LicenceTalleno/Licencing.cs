// Stand-in for LicenceTalleno.Licencing (licence library of an outside licence server, not available).
// It ALWAYS refuses: ReadLicense accepts no licence file, and MakeAK, GetAK and CreateLicenseByAK make no key or
// licence (they return an empty string, which the callers treat as "no licence").
using System;
using System.IO;

namespace LicenceTalleno
{
    public class Licencing
    {
        private const string Refusal = "Η άδεια δεν είναι έγκυρη: ο διακομιστής αδειών δεν δέχεται καμία άδεια.";

        public StringReader ReadLicense(StreamReader licenseFile, string machineKey)
        {
            throw new UnauthorizedAccessException(Refusal);
        }

        public string MakeAK(string macAddress, string serialNumber, string activationKey, int users, int devices, string version,
            string appCode, string appName, DateTime activationDate, DateTime expireDate, DateTime releaseStartDate,
            DateTime releaseExpirationDate, string modules, bool hasRelease, string ownerName, string customerName,
            string customerTin, string customerPhone)
        {
            return string.Empty;
        }

        public string GetAK(string macAddress, string serialNumber, string activationKey, int users, int devices, string version,
            string appCode, string appName, DateTime activationDate, DateTime expireDate, DateTime releaseStartDate,
            DateTime releaseExpirationDate, string modules, bool hasRelease, string ownerName, string customerName,
            string customerTin, string customerPhone)
        {
            return string.Empty;
        }

        public string CreateLicenseByAK(string ak, string macAddress, string serialNumber, string activationKey, int users, int devices,
            string version, string appCode, string appName, DateTime activationDate, DateTime expireDate, DateTime releaseStartDate,
            DateTime releaseExpirationDate, string modules, bool hasRelease, string ownerName, string customerName,
            string customerTin, string customerPhone)
        {
            return string.Empty;
        }
    }
}
