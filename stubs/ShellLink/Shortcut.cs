// Stand-in for the ShellLink package (securifybv.ShellLink), which is not served here. It reads
// and checks a shell link's header and its target ID list, but does not decode shell item IDs
// into a path, so Path stays null and PackagesInfo falls back to its own LinkInfo parse.
using System;
using System.IO;

namespace ShellLink
{
    public class LinkTargetIDList
    {
        internal LinkTargetIDList(byte[] idList)
        {
            IDList = idList;
        }

        public byte[] IDList { get; }

        public string Path => null;
    }

    public class Shortcut
    {
        private const int HeaderSize = 0x4C;

        public LinkTargetIDList LinkTargetIDList { get; private set; }

        public static Shortcut ReadFromFile(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (reader.ReadUInt32() != HeaderSize)
                {
                    throw new FormatException("Not a shell link file: " + path);
                }

                reader.BaseStream.Seek(0x14, SeekOrigin.Begin);
                uint flags = reader.ReadUInt32();
                var shortcut = new Shortcut();
                if ((flags & 1) == 1)
                {
                    reader.BaseStream.Seek(HeaderSize, SeekOrigin.Begin);
                    ushort size = reader.ReadUInt16();
                    shortcut.LinkTargetIDList = new LinkTargetIDList(reader.ReadBytes(size));
                }

                return shortcut;
            }
        }
    }
}
