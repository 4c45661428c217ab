namespace TalriRel
{
    /// <summary>
    /// The back office the service syncs with, stored as Connection.xml BackOfficeType.BackOffice: the index of the
    /// back-office combobox of the setup program (Galaxy, Pylon, SEN, OneClick, Softone). "-1" means none chosen yet.
    /// </summary>
    public enum SelectedBackOffice
    {
        Galaxy = 0,
        Pylon = 1,
        SEN = 2,
        OneClick = 3,
        Softone = 4
    }

    public static class Enums
    {
        /// <summary>
        /// The kind of an ERP document entry, as the transformation helpers take it: 0 commercial (service) entries
        /// with their hecentlines, 1 item (product) entries with their hewentlines.
        /// </summary>
        public enum DocumentEntryType
        {
            Service = 0,
            Product = 1
        }

        /// <summary>Result of a transformation call: 1 on success, 0 on error, as GalaxyMetasximatismos returns.</summary>
        public enum NetResult
        {
            Error = 0,
            Success = 1
        }

        /// <summary>HETRANSFORMED of a source document or line: 0 stays for not transformed.</summary>
        public enum TransformationStatus
        {
            Partially = 1,
            Completed = 2
        }
    }
}
