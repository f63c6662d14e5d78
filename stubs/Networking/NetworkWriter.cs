// Stand-in for UnityEngine.Networking.NetworkWriter: writes values as little-endian bytes.
// Not the real library.
using System;
using System.Text;

namespace UnityEngine.Networking
{
	/// <summary>
	/// Grows a byte buffer. A message framed by StartMessage/FinishMessage is a header (ushort
	/// payload size, short message type) and the payload.
	/// </summary>
	public class NetworkWriter
	{
		private byte[] _buffer = new byte[64];
		private int _position;
		private int _messageStart = -1;

		public NetworkWriter()
		{
		}

		/// <summary>Writes the header with room for the size; FinishMessage fills it in.</summary>
		public void StartMessage(short msgType)
		{
			_messageStart = _position;
			Write((ushort)0);
			Write(msgType);
		}

		/// <summary>Fills in the payload size of the message begun by StartMessage.</summary>
		public void FinishMessage()
		{
			if (_messageStart < 0)
			{
				return;
			}
			int size = _position - _messageStart - NetworkMessage.HEADER_SIZE;
			_buffer[_messageStart] = (byte)size;
			_buffer[_messageStart + 1] = (byte)(size >> 8);
		}

		internal void Write(byte value)
		{
			_Grow(1);
			_buffer[_position++] = value;
		}

		public void Write(bool value)
		{
			Write((byte)(value ? 1 : 0));
		}

		public void Write(short value)
		{
			Write((ushort)value);
		}

		public void Write(ushort value)
		{
			Write((byte)value);
			Write((byte)(value >> 8));
		}

		public void Write(int value)
		{
			Write((uint)value);
		}

		internal void Write(uint value)
		{
			Write((ushort)value);
			Write((ushort)(value >> 16));
		}

		internal void Write(ulong value)
		{
			Write((uint)value);
			Write((uint)(value >> 32));
		}

		public void Write(float value)
		{
			Write(BitConverter.SingleToUInt32Bits(value));
		}

		/// <summary>UTF-8 bytes after their count as a ushort; null is written as an empty string.</summary>
		public void Write(string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			if (bytes.Length > ushort.MaxValue)
			{
				throw new IndexOutOfRangeException("NetworkWriter: string too long (" + bytes.Length + " bytes)");
			}
			Write((ushort)bytes.Length);
			_Grow(bytes.Length);
			Buffer.BlockCopy(bytes, 0, _buffer, _position, bytes.Length);
			_position += bytes.Length;
		}

		public void Write(NetworkInstanceId value)
		{
			WritePackedUInt32(value.Value);
		}

		/// <summary>Seven bits per byte, low bits first; the top bit marks that more bytes follow.</summary>
		public void WritePackedUInt32(uint value)
		{
			while (value >= 0x80)
			{
				Write((byte)(value | 0x80));
				value >>= 7;
			}
			Write((byte)value);
		}

		/// <summary>A copy of the bytes written so far.</summary>
		internal byte[] ToArray()
		{
			byte[] bytes = new byte[_position];
			Buffer.BlockCopy(_buffer, 0, bytes, 0, _position);
			return bytes;
		}

		private void _Grow(int count)
		{
			if (_position + count > _buffer.Length)
			{
				Array.Resize(ref _buffer, Math.Max(_buffer.Length * 2, _position + count));
			}
		}
	}
}
