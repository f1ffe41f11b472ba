/*
 * Serializes values into a fixed 4096-byte buffer while advancing a write position, and getBuffer
 * copies out only the bytes written so far. Multi-byte numbers take an asc flag: true writes the
 * highest byte first, false the lowest byte first. The size-checked writes throw once a value
 * would push the position past 4095. clear zeroes the buffer and resets the position so the writer
 * can be reused.
 */
using System;
using System.Text;

namespace ZenleDor
{
	public class ByteStreamWriter
	{
		//向网络发送信息时，直接将信息填充到这里
		const int BUFF_SIZE = 4096;
		/// <summary>
		/// Next free index in binary, and also the length that getBuffer returns.
		/// </summary>
		int count;
		byte[] binary = new byte[BUFF_SIZE];

		public ByteStreamWriter()
		{
			count = 0;
		}

		public byte[] getBuffer(){//把buffer中的东西转化成一个数组
			byte[] temp = new byte[count];
			for(int i=0; i<count; i++)
				temp[i] = binary[i];
			return temp;
		}
		
		/// <summary>
		/// Example: 0x01020304 becomes 04 03 02 01 with asc false and 01 02 03 04 with asc true.
		/// Shifting a negative value brings in sign bits, but only the low eight bits of each step
		/// are stored.
		/// </summary>
		public void writeInt(int data, bool asc)
		{
			if(count+4 > BUFF_SIZE-1)
			{
				throw new Exception("buffer is full");
			}
			if(asc)
			{
				for(int i=3 ; i>=0 ; --i)
				{
					binary[i+count] = (byte)(data&0xFF);
					data = data>>8;
				}
			}
			else
			{
				for(int i=0; i<4; ++i)
				{
					binary[count+i] = (byte)(data&0xFF);
					data = data>>8;
				}
			}
			count += 4;
		}

		/// <summary>
		/// Writes a two-byte length, highest byte first, followed by the UTF-8 bytes, so "abc"
		/// becomes 00 03 61 62 63. Both loops copy the same bytes to the same positions, so asc
		/// does not change the output.
		/// </summary>
		public void writeUTF(string data, bool asc)
		{
			if(data.Length > 65535)
			{
				throw new Exception("string is too long");
			}
			if(count+Encoding.UTF8.GetByteCount(data)+2 > BUFF_SIZE-1)
			{
				throw new Exception("buffer is full");
			}
			byte[] temp = Encoding.UTF8.GetBytes(data);
			int lengthTemp = temp.Length;
			byte byte1 = (byte)((lengthTemp>>8)&0xFF);
			byte byte2 = (byte)(lengthTemp&0xFF);

			byte[] writeTemp = new byte[lengthTemp+2];
			writeTemp[0] = byte1;
			writeTemp[1] = byte2;
			Array.Copy(temp,0,writeTemp,2,lengthTemp);
			
			if(asc)
			{
				for(int i=0; i<writeTemp.Length; ++i)
				{
					binary[count+i] = writeTemp[i];
				}
			}
			else
			{
				for(int i=writeTemp.Length-1; i>=0; --i)
				{
					binary[count+i] = writeTemp[i];
				}
			}
			count+= writeTemp.Length;
		}
		
		/// <summary>
		/// Writes exactly length bytes of ASCII with zero padding and no length prefix, so "ab"
		/// with length 4 becomes 61 62 00 00. As in writeUTF, asc only changes the loop order.
		/// </summary>
		public void writeString(string data, int length, bool asc)
		{
			if(data.Length>length)
			{
				throw new Exception("length is invalid");
			}
			if(length>65535 || data.Length>65535)
			{
				throw new Exception("string is too long");
			}
			if(count+length > BUFF_SIZE-1)
			{
				throw new Exception("buffer is full");
			}
			byte[] temp = Encoding.ASCII.GetBytes(data);
			if(asc)
			{
				for(int i=0; i<length; ++i)
				{
					if(i>data.Length-1)
					{
						binary[count+i] = 0;
					}
					else
					{
						binary[count+i] = temp[i];
					}
				}
			}
			else
			{
				for(int i=length-1; i>=0; --i)
				{
					if(i>data.Length-1)
					{
						binary[count+i] = 0;
					}
					else
					{
						binary[count+i] = temp[i];
					}
				}
			}
			count += length;
		}

		/// <summary>
		/// Same byte-order rules as writeInt, over two bytes. The cast after each shift keeps data
		/// a short.
		/// </summary>
		public void writeShort(short data, bool asc)
		{
			if(count+2 > BUFF_SIZE-1)
			{
				throw new Exception("buffer is full");
			}
			if(asc)
			{
				for(int i=1 ; i>=0 ; --i)
				{
					binary[count+i] = (byte)(data&0xFF);
					data = (short)(data>>8);
				}
			}
			else
			{
				for(int i=0; i<2; ++i)
				{
					binary[count+i] = (byte)(data&0xFF);
					data = (short)(data>>8);
				}
			}
			count += 2;
		}

		public void writeLong(long data, bool asc)
		{
			if(count+8 > BUFF_SIZE-1)
			{
				throw new Exception("buffer is full");
			}
			if(asc)
			{
				for(int i=7 ; i>=0 ; --i)
				{
					binary[count+i] = (byte)(data&0xFF);
					data = data>>8;
				}
			}
			else
			{
				for(int i=0; i<8; ++i)
				{
					binary[count+i] = (byte)(data&0xFF);
					data = data>>8;
				}
			}
			count += 8;
		}

		public void writeByte(byte data)
		{
			binary[count++] = data;
		}

		/// <summary>
		/// Stores the two's-complement bit pattern, so -1 becomes 0xFF.
		/// </summary>
		public void writeByte(sbyte data)
		{
			binary[count++] = (byte)data;
		}

		/// <summary>
		/// Zeroes all 4096 bytes, not just those written, then resets the position to 0.
		/// </summary>
		public void clear()
		{
			for (int i = 0; i < BUFF_SIZE; i++)
			{
				binary[i] = 0x00;
			}
			count = 0;
		}
	}
}
