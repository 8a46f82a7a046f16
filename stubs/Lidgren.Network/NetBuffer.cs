// Stand-in for the Lidgren.Network library, which no registry serves: only the members
// the game client and server call, over plain UDP.

using System;
using System.Net;
using System.Text;

namespace Lidgren.Network
{
    /// <summary>
    /// A message: values are appended by Write and read back in the same order.
    /// </summary>
    public class NetBuffer
    {
        /// <summary>
        /// Holds one message in a growable byte array: writes append at length and reads move
        /// position up from 0, so values come back only in the order they were written. Lidgren
        /// packs values bit by bit, but this stub rounds every value to whole bytes, so a bool
        /// takes a full byte.
        /// </summary>
        private byte[] data = new byte[32];
        private int length;
        private int position;

        public NetBuffer()
        {
        }

        internal NetBuffer(byte[] bytes)
        {
            Reset(bytes);
        }

        /// <summary>
        /// Replaces the contents; reading starts again at 0.
        /// </summary>
        internal void Reset(byte[] bytes)
        {
            data = bytes;
            length = bytes.Length;
            position = 0;
        }

        public byte[] ToArray()
        {
            byte[] result = new byte[length];
            Buffer.BlockCopy(data, 0, result, 0, length);
            return result;
        }

        internal void WriteBytes(byte[] bytes)
        {
            if (length + bytes.Length > data.Length)
                Array.Resize(ref data, Math.Max(data.Length * 2, length + bytes.Length));
            Buffer.BlockCopy(bytes, 0, data, length, bytes.Length);
            length += bytes.Length;
        }

        internal byte[] ReadBytes(int count)
        {
            if (position + count > length)
                throw new IndexOutOfRangeException("Read past the end of the message.");
            byte[] result = new byte[count];
            Buffer.BlockCopy(data, position, result, 0, count);
            position += count;
            return result;
        }

        internal byte[] ReadRemaining()
        {
            return ReadBytes(length - position);
        }

        #region Ranged integers

        /// <summary>
        /// A ranged integer takes the fewest whole bytes that hold max - min.
        /// </summary>
        private static int RangeBytes(int min, int max)
        {
            uint range = (uint)(max - min);
            // Lidgren stores a ranged integer in the fewest bits that hold max - min, but this
            // stub rounds up to whole bytes, so the port range 0 to 65535 takes 2 bytes.
            return range < 0x100 ? 1 : range < 0x10000 ? 2 : range < 0x1000000 ? 3 : 4;
        }

        public void WriteRangedInteger(int min, int max, int value)
        {
            uint v = (uint)(value - min);
            byte[] bytes = new byte[RangeBytes(min, max)];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)(v >> (8 * i));
            WriteBytes(bytes);
        }

        public int ReadRangedInteger(int min, int max)
        {
            byte[] bytes = ReadBytes(RangeBytes(min, max));
            uint v = 0;
            for (int i = 0; i < bytes.Length; i++)
                v |= (uint)bytes[i] << (8 * i);
            return (int)(min + v);
        }

        #endregion

        #region Write

        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
            Write(bytes.Length);
            WriteBytes(bytes);
        }

        public void Write(bool value)
        {
            WriteBytes(BitConverter.GetBytes(value));
        }

        public void Write(int value)
        {
            WriteBytes(BitConverter.GetBytes(value));
        }

        public void Write(uint value)
        {
            WriteBytes(BitConverter.GetBytes(value));
        }

        public void Write(ulong value)
        {
            WriteBytes(BitConverter.GetBytes(value));
        }

        public void Write(float value)
        {
            WriteBytes(BitConverter.GetBytes(value));
        }

        internal void Write(IPEndPoint value)
        {
            WriteBytes(value.Address.GetAddressBytes());
            WriteRangedInteger(0, 65535, value.Port);
        }

        #endregion

        #region Read

        public string ReadString()
        {
            return Encoding.UTF8.GetString(ReadBytes(ReadInt32()));
        }

        public bool ReadBoolean()
        {
            return BitConverter.ToBoolean(ReadBytes(1), 0);
        }

        public int ReadInt32()
        {
            return BitConverter.ToInt32(ReadBytes(4), 0);
        }

        public uint ReadUInt32()
        {
            return BitConverter.ToUInt32(ReadBytes(4), 0);
        }

        public ulong ReadUInt64()
        {
            return BitConverter.ToUInt64(ReadBytes(8), 0);
        }

        public float ReadFloat()
        {
            return BitConverter.ToSingle(ReadBytes(4), 0);
        }

        public IPEndPoint ReadIPEndPoint()
        {
            return new IPEndPoint(new IPAddress(ReadBytes(4)), ReadRangedInteger(0, 65535));
        }

        #endregion
    }
}
