using System;

namespace FastReport.Utils
{
    /// <summary>
    /// MurmurHash3 (x86, 32 bits, seed 0) of a byte array: a fast hash that tells pictures of different content apart.
    /// </summary>
    public class Murmur3
    {
        /// <summary>
        /// Returns the four bytes of the hash of the data.
        /// </summary>
        public byte[] ComputeHash(byte[] data)
        {
            const uint c1 = 0xcc9e2d51;
            const uint c2 = 0x1b873593;
            uint h = 0;
            int blocks = data.Length / 4;
            for (int i = 0; i < blocks; i++)
            {
                uint k = BitConverter.ToUInt32(data, i * 4);
                k *= c1;
                k = (k << 15) | (k >> 17);
                k *= c2;
                h ^= k;
                h = (h << 13) | (h >> 19);
                h = h * 5 + 0xe6546b64;
            }
            uint tail = 0;
            int rest = data.Length & 3;
            for (int i = rest - 1; i >= 0; i--)
                tail = (tail << 8) | data[blocks * 4 + i];
            if (rest > 0)
            {
                tail *= c1;
                tail = (tail << 15) | (tail >> 17);
                tail *= c2;
                h ^= tail;
            }
            h ^= (uint)data.Length;
            h ^= h >> 16;
            h *= 0x85ebca6b;
            h ^= h >> 13;
            h *= 0xc2b2ae35;
            h ^= h >> 16;
            return BitConverter.GetBytes(h);
        }
    }
}
