/*
 * Turns a string's bytes into text by packing them into 6-bit groups, most significant bit first,
 * and adding 0x3C to each. Decode reverses that packing. Each 3 input bytes become 4 output
 * characters, and 1 or 2 leftover bytes take one extra character.
 */
using System.Text;
using System.Collections;

public class MD5Code {
	
	public static string Encode(string source)
	{
		byte[] sourceBytes = Encoding.Default.GetBytes(source);
		byte[] destinationBytes;
		
		// Output length is ceil(n*4/3): 3 bytes give 4, 4 bytes give 6.
		if(sourceBytes.Length % 3 == 0)
			destinationBytes = new byte[sourceBytes.Length * 4 / 3];
		else
			destinationBytes = new byte[sourceBytes.Length * 4 / 3 + 1];
		
		byte[] singleByte = new byte[1];
		
		BitArray sourceBits = new BitArray(sourceBytes);
		BitArray sixBits = new BitArray(6);
		BitArray msbFirstBits = new BitArray(sourceBits.Length);
		
		// BitArray stores each byte's lowest bit first, so this loop reverses every byte to read
		// bits in most-significant order.
		for(int i = 0, n = sourceBits.Length / 8; i < n; i ++)
		{
			for(int j = 7; j >= 0; j--)
			{
				msbFirstBits[i*8 + j] = sourceBits[i * 8 + 7 - j];
			}
		}
		
		for(int i = 0, n = sourceBits.Length / 6; i < n; i ++)
		{
			for(int j = 0; j < 6; j ++)
			{
				sixBits[5 - j] = msbFirstBits[i * 6 + j];
			}
			
			sixBits.CopyTo(singleByte, 0);
			destinationBytes[i] = singleByte[0];
		}
		
		// Leftover bits fill the high end of one last 6-bit group: byte 0x41 gives groups 16 and
		// 16, which become 76 and 76 after the offset.
		if(sourceBytes.Length % 3 == 1)
			destinationBytes[destinationBytes.Length - 1] = (byte)(((byte)(sourceBytes[sourceBytes.Length - 1] << 6)) >> 2);
		else if(sourceBytes.Length % 3 == 2)
			destinationBytes[destinationBytes.Length - 1] = (byte)(((byte)(sourceBytes[sourceBytes.Length - 1] << 4)) >> 2);
		
		for(int i = 0; i < destinationBytes.Length; i ++)
		{
			destinationBytes[i] = (byte)(destinationBytes[i] + 0x3c);
		}
		
		return Encoding.Default.GetString(destinationBytes);
	}
	
	public static string Decode(string source)
	{
		byte[] sourceBytes = Encoding.Default.GetBytes(source);
		byte[] destinationBytes = new byte[sourceBytes.Length * 3 / 4];
		
		for(int i = 0; i < sourceBytes.Length; i ++)
		{
			// Removes Encode's offset, so 76 and 76 return to 16 and 16, which rebuild
			// (16<<2)+(16>>4) = 65, the byte 0x41.
			sourceBytes[i] = (byte)(sourceBytes[i] - 0x3c);
		}
		
		for(int i = 0, n = sourceBytes.Length / 4; i < n; i ++)
		{
			int index = i * 4;
			
			destinationBytes[i * 3] = (byte)(((byte)(sourceBytes[index] << 2)) + ((byte)(sourceBytes[index + 1] >> 4)));
			destinationBytes[i * 3 + 1] = (byte)(((byte)(sourceBytes[index + 1] << 4)) + ((byte)(sourceBytes[index + 2] >> 2)));
			destinationBytes[i * 3 + 2] = (byte)(((byte)(sourceBytes[index + 2] << 6)) + sourceBytes[index + 3]);
		}
		
		// Every 4 characters rebuild 3 bytes; 2 leftover characters rebuild 1 byte and 3 rebuild
		// 2, matching Encode's extra character.
		if(destinationBytes.Length % 3 == 2)
		{
			destinationBytes[destinationBytes.Length - 2] = (byte)(((byte)(sourceBytes[sourceBytes.Length - 3] << 2)) + ((byte)(sourceBytes[sourceBytes.Length - 2] >> 4)));
			destinationBytes[destinationBytes.Length - 1] = (byte)(((byte)(sourceBytes[sourceBytes.Length - 2] << 4)) + ((byte)(sourceBytes[sourceBytes.Length - 1] >> 2)));
		}
		else if(destinationBytes.Length % 3 == 1)
		{
			destinationBytes[destinationBytes.Length - 1] = (byte)(((byte)(sourceBytes[sourceBytes.Length - 2] << 2)) + ((byte)(sourceBytes[sourceBytes.Length - 1] >> 4)));
		}
		
		return Encoding.Default.GetString(destinationBytes);
	}
}
