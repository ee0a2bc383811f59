// Stand-in for the Prinemex server's COM interop library WMOTHMBLib (thumbnail renderer):
// the blank placeholder image a thumbnail holds.
using System;
using System.IO;
using System.Text;

namespace PRINEMEXLib.Server
{
    /// <summary>A white 64 x 64 PNG, built once (stored deflate blocks, CRC-32 and Adler-32 computed here).</summary>
    internal static class BlankImage
    {
        private const int Size = 64;
        private static readonly Lazy<byte[]> LazyPng = new Lazy<byte[]>(Build);
        private static uint[] crcTable;

        public static byte[] Png
        {
            get { return LazyPng.Value; }
        }

        private static byte[] Build()
        {
            int rowLength = (Size * 3) + 1;
            var raw = new byte[rowLength * Size];
            for (int row = 0; row < Size; row++)
            {
                raw[row * rowLength] = 0;
                for (int i = 1; i < rowLength; i++)
                {
                    raw[(row * rowLength) + i] = 0xFF;
                }
            }

            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                var header = new byte[13];
                PutInt(header, 0, Size);
                PutInt(header, 4, Size);
                header[8] = 8;
                header[9] = 2;
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", Zlib(raw));
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static byte[] Zlib(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                output.WriteByte(0x78);
                output.WriteByte(0x01);
                int offset = 0;
                do
                {
                    int length = Math.Min(65535, data.Length - offset);
                    bool last = offset + length >= data.Length;
                    output.WriteByte((byte)(last ? 1 : 0));
                    output.WriteByte((byte)(length & 0xFF));
                    output.WriteByte((byte)(length >> 8));
                    output.WriteByte((byte)(~length & 0xFF));
                    output.WriteByte((byte)((~length >> 8) & 0xFF));
                    output.Write(data, offset, length);
                    offset += length;
                }
                while (offset < data.Length);

                uint a = 1;
                uint b = 0;
                foreach (byte value in data)
                {
                    a = (a + value) % 65521;
                    b = (b + a) % 65521;
                }

                var adler = new byte[4];
                PutInt(adler, 0, (int)((b << 16) | a));
                output.Write(adler, 0, 4);
                return output.ToArray();
            }
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var length = new byte[4];
            PutInt(length, 0, data.Length);
            stream.Write(length, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            var crcInput = new byte[4 + data.Length];
            Buffer.BlockCopy(typeBytes, 0, crcInput, 0, 4);
            Buffer.BlockCopy(data, 0, crcInput, 4, data.Length);
            var crc = new byte[4];
            PutInt(crc, 0, (int)Crc32(crcInput));
            stream.Write(crc, 0, 4);
        }

        private static uint Crc32(byte[] data)
        {
            if (crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }

                    table[n] = c;
                }

                crcTable = table;
            }

            uint crc = 0xFFFFFFFFu;
            foreach (byte value in data)
            {
                crc = crcTable[(crc ^ value) & 0xFF] ^ (crc >> 8);
            }

            return crc ^ 0xFFFFFFFFu;
        }

        private static void PutInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)((value >> 24) & 0xFF);
            buffer[offset + 1] = (byte)((value >> 16) & 0xFF);
            buffer[offset + 2] = (byte)((value >> 8) & 0xFF);
            buffer[offset + 3] = (byte)(value & 0xFF);
        }
    }
}
