/*
 * Adds little-endian reading and writing of integers, doubles, byte arrays and length-prefixed
 * strings to an in-memory stream. Every helper works at the current Position and advances it. The
 * compound file and directory entry code build their binary records on these helpers. The string
 * helpers share one layout: a one- or two-byte character count, a flags byte, then one or two
 * bytes per character; ComputeStringSize gives the byte count that WriteStringWithFlags produces.
 */
using System;
using System.Runtime.CompilerServices;

namespace FastReport.Export.BIFF8
{
  public class StreamHelper : System.IO.MemoryStream
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SkipBytes(int count) => this.Position += count;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ushort ReadUInt16()
    {
      byte low = (byte) this.ReadByte();
      byte high = (byte) this.ReadByte();
      return (ushort) ((uint) low + ((uint) high << 8));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal uint ReadUInt32()
    {
      uint byte0 = (uint) this.ReadByte();
      uint byte1 = (uint) this.ReadByte();
      uint byte2 = (uint) this.ReadByte();
      int byte3 = this.ReadByte();
      return (uint) (byte3 << 24) + (byte2 << 16) + (byte1 << 8) + byte0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int ReadInt32()
    {
      int byte0 = this.ReadByte();
      int byte1 = this.ReadByte();
      int byte2 = this.ReadByte();
      int byte3 = this.ReadByte();
      return (byte3 << 24) + (byte2 << 16) + (byte1 << 8) + byte0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal double ReadDouble()
    {
      double[] destination = new double[1];
      byte[] bytes = new byte[8];
      for (int index = 0; index < 8; ++index)
        bytes[index] = (byte) this.ReadByte();
      IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
      System.Runtime.InteropServices.Marshal.Copy(bytes, 0, buffer, 8);
      System.Runtime.InteropServices.Marshal.Copy(buffer, destination, 0, 1);
      System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
      return destination[0];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal string ReadString(bool shortLength)
    {
      string result = "";
      ushort length = shortLength ? (ushort) this.ReadByte() : this.ReadUInt16();
      int flags = (byte) this.ReadByte();
      if ((flags & 8) != 0)
        this.ReadUInt16();
      if ((flags & 1) != 0)
      {
        for (int index = 0; index < length; ++index)
          result += ((char) this.ReadUInt16()).ToString();
      }
      else
      {
        for (int index = 0; index < length; ++index)
          result += ((char) this.ReadByte()).ToString();
      }
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal bool IsSingleByteString(string text)
    {
      int length = text.Length;
      for (int index = 0; index < length; ++index)
      {
        if (text[index] > byte.MaxValue)
          return false;
      }
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteString(string text, bool shortLength) => this.WriteStringWithFlags(text, shortLength, false);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteStringWithFlags(string text, bool shortLength, bool compressed)
    {
      int length = text.Length;
      if (shortLength)
        this.WriteByte((byte) length);
      else
        this.WriteUInt16((ushort) length);
      this.WriteByte(compressed ? (byte) 0 : (byte) 1);
      // The compressed form keeps only the low byte of each character.
      if (compressed)
      {
        for (int index = 0; index < length; ++index)
        {
          char ch = text[index];
          if (ch == '\r')
            this.WriteByte(10);
          else
            this.WriteByte((byte) ch);
        }
      }
      else
      {
        for (int index = 0; index < length; ++index)
        {
          char ch = text[index];
          if (ch == '\r')
            this.WriteUInt16(10);
          else
            this.WriteUInt16(ch);
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int GetStringSize(string text, bool shortLength) => this.ComputeStringSize(text, shortLength, false);

    /// <summary>
    /// Gives the number of bytes that WriteStringWithFlags writes for the same arguments: the
    /// characters times one or two, plus 2 header bytes for a short count or 3 for a long one.
    /// Example: "abc" uncompressed with a long count gives 3 * 2 + 3 = 9.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int ComputeStringSize(string text, bool shortLength, bool compressed)
    {
      int size = text.Length;
      if (!compressed)
        size *= 2;
      return size + (shortLength ? 2 : 3);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal byte[] ReadBytes(int count)
    {
      byte[] result = new byte[count];
      for (int index = 0; index < count; ++index)
        result[index] = (byte) this.ReadByte();
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ushort[] ReadUInt16Array(int count)
    {
      ushort[] result = new ushort[count];
      for (int index = 0; index < count; ++index)
        result[index] = this.ReadUInt16();
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int[] ReadInt32Array(int count)
    {
      int[] result = new int[count];
      for (int index = 0; index < count; ++index)
        result[index] = this.ReadInt32();
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteUInt16(ushort value)
    {
      // Writes the low byte first, the order ReadUInt16 expects.
      this.WriteByte((byte) ((uint) value & (uint) byte.MaxValue));
      this.WriteByte((byte) ((uint) value >> 8));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteUInt32(uint value)
    {
      this.WriteByte((byte) value);
      this.WriteByte((byte) (value >> 8));
      this.WriteByte((byte) (value >> 16));
      this.WriteByte((byte) (value >> 24));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteInt32(int value)
    {
      this.WriteByte((byte) value);
      this.WriteByte((byte) (value >> 8));
      this.WriteByte((byte) (value >> 16));
      this.WriteByte((byte) (value >> 24));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteDouble(double value)
    {
      // Reverses ReadDouble: the double's native bytes are taken through an unmanaged buffer and
      // written in that order.
      double[] source = new double[1]{ value };
      byte[] destination = new byte[8];
      IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
      System.Runtime.InteropServices.Marshal.Copy(source, 0, buffer, 1);
      System.Runtime.InteropServices.Marshal.Copy(buffer, destination, 0, destination.Length);
      System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
      for (int index = 0; index < 8; ++index)
        this.WriteByte(destination[index]);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteBytes(byte[] data)
    {
      for (int index = 0; index < data.Length; ++index)
        this.WriteByte(data[index]);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteBytesRange(byte[] data, int offset, int count)
    {
      for (int index = 0; index < count; ++index)
        this.WriteByte(data[offset + index]);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteInt32Array(int[] values) => this.WriteInt32ArrayFrom(values, 0);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteInt32ArrayFrom(int[] values, int startIndex)
    {
      for (int index = startIndex; index < values.Length; ++index)
        this.WriteInt32(values[index]);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteUInt32Array(uint[] values) => this.WriteUInt32ArrayFrom(values, 0);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteUInt32ArrayFrom(uint[] values, int startIndex)
    {
      for (int index = startIndex; index < values.Length; ++index)
        this.WriteUInt32(values[index]);
    }
  }
}
