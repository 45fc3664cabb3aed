using System.Text;
using FastReport.Export.BIFF8;

namespace Biff8Drawing
{
    /// <summary>
    /// A property of an Office drawing option record (MsoOPT): its id and value, and for a complex property
    /// (a string) the data that follows the property headers.
    /// </summary>
    internal class OptionProperty
    {
        private ushort id;
        private uint value;
        private byte[] complexData;

        /// <summary>
        /// Reads the property's header; returns the bytes it takes in the record with its complex data.
        /// </summary>
        internal uint ReadFrom(StreamHelper stream)
        {
            id = stream.ReadUInt16();
            value = stream.ReadUInt32();
            // Bit 0x8000 marks a complex property; its value is then the byte count of data stored
            // after all headers.
            return (id & 0x8000) != 0 ? 6 + value : 6;
        }

        /// <summary>
        /// Reads the complex data of a complex property.
        /// </summary>
        internal void ReadComplexData(StreamHelper stream)
        {
            // Complex data follows every header, so this runs only after all headers are read.
            if ((id & 0x8000) != 0)
                complexData = stream.ReadBytes((int)value);
        }

        /// <summary>
        /// Writes the property's header.
        /// </summary>
        internal void WriteHeader(StreamHelper stream)
        {
            // All headers must be written before any complex data.
            stream.WriteUInt16(id);
            stream.WriteUInt32(value);
        }

        /// <summary>
        /// Writes the complex data of a complex property.
        /// </summary>
        internal void WriteComplexData(StreamHelper stream)
        {
            if (complexData != null)
                stream.WriteBytes(complexData);
        }

        internal OptionProperty()
        {
        }

        internal OptionProperty(ushort id, uint value)
        {
            this.id = id;
            this.value = value;
        }

        internal OptionProperty(ushort id, string text)
        {
            this.id = (ushort)(id | 0x8000);
            // UTF-16 with a terminating null: "ab" takes 6 bytes, so value is 6 and ReadFrom would
            // report 12.
            complexData = Encoding.Unicode.GetBytes(text + "\0");
            value = (uint)complexData.Length;
        }
    }
}
