/*
 * Locates JSON interchange files in a DI folder on the current user's desktop, with the path built
 * fresh on each access.
 */
using System;

namespace EvriNo.Base
{
    public static class gbDataInterchangeInfo
    {
        public static string FilePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\DI\"; }
        }

        public static string FileExtension
        {
            get { return @".json"; }
        }

        /// <summary>
        /// Example: ID "42" yields Desktop\DI\42.json.
        /// </summary>
        public static string GetFullFileName(string ID)
        {
            return System.IO.Path.Combine(gbDataInterchangeInfo.FilePath, ID + gbDataInterchangeInfo.FileExtension);
        }
    }
}
