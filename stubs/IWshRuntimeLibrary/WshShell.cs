// Stand-in for IWshRuntimeLibrary.WshShell (Windows Script Host shell object, a COM library not served by NuGet):
// CreateShortcut hands back a shortcut object that the callers cast to IWshShortcut; its Save writes a Shell Link
// (.lnk) file that points at TargetPath, with WorkingDirectory and Description.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private static readonly Guid ShellLinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string Description { get; set; }
        public string FullName { get; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
            if (string.IsNullOrEmpty(TargetPath))
                throw new InvalidOperationException("The shortcut has no TargetPath.");
            const int HasLinkInfo = 0x02, HasName = 0x04, HasWorkingDir = 0x10, IsUnicode = 0x80;
            int flags = HasLinkInfo | IsUnicode
                | (string.IsNullOrEmpty(Description) ? 0 : HasName)
                | (string.IsNullOrEmpty(WorkingDirectory) ? 0 : HasWorkingDir);

            using (BinaryWriter w = new BinaryWriter(File.Create(FullName)))
            {
                // Shell link header (76 bytes).
                w.Write(0x4C);
                w.Write(ShellLinkClsid.ToByteArray());
                w.Write(flags);
                w.Write(0x20);                               // file attributes: archive
                w.Write(0L); w.Write(0L); w.Write(0L);       // creation, access, write times
                w.Write(0);                                  // target size
                w.Write(0);                                  // icon index
                w.Write(1);                                  // show normal
                w.Write((short)0); w.Write((short)0); w.Write(0); w.Write(0);

                // Link info: a local base path on a fixed volume.
                byte[] basePath = Encoding.Default.GetBytes(TargetPath + "\0");
                const int headerSize = 0x1C, volumeIdSize = 0x11;
                w.Write(headerSize + volumeIdSize + basePath.Length + 1);
                w.Write(headerSize);
                w.Write(0x01);                               // VolumeIDAndLocalBasePath
                w.Write(headerSize);                         // volume id offset
                w.Write(headerSize + volumeIdSize);          // local base path offset
                w.Write(0);                                  // no network link
                w.Write(headerSize + volumeIdSize + basePath.Length); // common path suffix offset
                w.Write(volumeIdSize);
                w.Write(3);                                  // fixed drive
                w.Write(0);                                  // serial number
                w.Write(0x10);                               // label offset
                w.Write((byte)0);                            // empty label
                w.Write(basePath);
                w.Write((byte)0);                            // empty common path suffix

                // String data, in the order the format fixes.
                if ((flags & HasName) != 0) WriteString(w, Description);
                if ((flags & HasWorkingDir) != 0) WriteString(w, WorkingDirectory);
                w.Write(0);                                  // terminal block
            }
        }

        private static void WriteString(BinaryWriter w, string value)
        {
            w.Write((ushort)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
