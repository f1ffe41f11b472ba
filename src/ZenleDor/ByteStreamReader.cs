// Reads a packet laid out by ByteStreamWriter: asc true is big-endian, false little-endian.
using System;
using System.Text;

namespace ZenleDor
{
	/// <summary>
	/// Reads the fields of one packet in order; count is the number of bytes read so far. Reading
	/// past the end throws IndexOutOfRangeException.
	/// </summary>
	public class ByteStreamReader
	{
		int count;
		byte[] binary;

		public ByteStreamReader(byte[] data)
		{
			binary = data;
			count = 0;
		}

		public byte readByte()
		{
			return binary[count++];
		}

		public short readShort(bool asc)
		{
			int data = 0;
			if(asc)
			{
				for(int i=0; i<2; ++i)
				{
					data = (data<<8) | binary[count+i];
				}
			}
			else
			{
				for(int i=1; i>=0; --i)
				{
					data = (data<<8) | binary[count+i];
				}
			}
			count += 2;
			return (short)data;
		}

		public int readInt(bool asc)
		{
			int data = 0;
			if(asc)
			{
				for(int i=0; i<4; ++i)
				{
					data = (data<<8) | binary[count+i];
				}
			}
			else
			{
				for(int i=3; i>=0; --i)
				{
					data = (data<<8) | binary[count+i];
				}
			}
			count += 4;
			return data;
		}

		/// <summary>
		/// Reads a field of exactly length bytes, as writeString lays it out, so asc changes
		/// nothing. The zero padding is dropped and the rest is read as UTF-8, of which ASCII is a
		/// part: 61 62 00 00 gives "ab".
		/// </summary>
		public string readString(int length, bool asc)
		{
			int size = 0;
			while(size < length && binary[count+size] != 0)
			{
				size++;
			}
			string data = Encoding.UTF8.GetString(binary, count, size);
			count += length;
			return data;
		}

		public void skipByte(int length)
		{
			count += length;
		}
	}
}
