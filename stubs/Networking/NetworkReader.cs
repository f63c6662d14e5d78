// Stand-in for UnityEngine.Networking.NetworkReader: reads what NetworkWriter wrote.
// Not the real library.
using System;
using System.Text;

namespace UnityEngine.Networking
{
	/// <summary>Reads values back in the order they were written; reading past the end throws.</summary>
	public class NetworkReader
	{
		private readonly byte[] _buffer;
		private readonly int _end;
		private int _position;

		internal NetworkReader(byte[] buffer) : this(buffer, 0, buffer.Length)
		{
		}

		internal NetworkReader(byte[] buffer, int start, int end)
		{
			_buffer = buffer;
			_position = start;
			_end = end;
		}

		/// <summary>Bytes this reader can reach, counted from the buffer's start.</summary>
		public int Length
		{
			get { return _end; }
		}

		public uint Position
		{
			get { return (uint)_position; }
		}

		internal byte ReadByte()
		{
			if (_position >= _end)
			{
				throw new IndexOutOfRangeException("NetworkReader: read past the end (" + _end + " bytes)");
			}
			return _buffer[_position++];
		}

		public bool ReadBoolean()
		{
			return ReadByte() != 0;
		}

		public ushort ReadUInt16()
		{
			int low = ReadByte();
			return (ushort)(low | (ReadByte() << 8));
		}

		public short ReadInt16()
		{
			return (short)ReadUInt16();
		}

		internal uint ReadUInt32()
		{
			uint low = ReadUInt16();
			return low | ((uint)ReadUInt16() << 16);
		}

		internal ulong ReadUInt64()
		{
			ulong low = ReadUInt32();
			return low | ((ulong)ReadUInt32() << 32);
		}

		public int ReadInt32()
		{
			return (int)ReadUInt32();
		}

		public float ReadSingle()
		{
			return BitConverter.UInt32BitsToSingle(ReadUInt32());
		}

		public string ReadString()
		{
			int count = ReadUInt16();
			if (_position + count > _end)
			{
				throw new IndexOutOfRangeException("NetworkReader: string of " + count + " bytes past the end");
			}
			string value = Encoding.UTF8.GetString(_buffer, _position, count);
			_position += count;
			return value;
		}

		public NetworkInstanceId ReadNetworkId()
		{
			return new NetworkInstanceId(ReadPackedUInt32());
		}

		/// <summary>
		/// This stub reads 7-bit groups with a continuation bit. UNET's packed format instead
		/// treats a first byte below 241 as the value itself and uses larger first bytes to start
		/// longer forms.
		/// </summary>
		public uint ReadPackedUInt32()
		{
			uint value = 0;
			for (int shift = 0; shift < 35; shift += 7)
			{
				byte part = ReadByte();
				value |= (uint)(part & 0x7F) << shift;
				if ((part & 0x80) == 0)
				{
					return value;
				}
			}
			throw new IndexOutOfRangeException("NetworkReader: packed value too long");
		}
	}
}
