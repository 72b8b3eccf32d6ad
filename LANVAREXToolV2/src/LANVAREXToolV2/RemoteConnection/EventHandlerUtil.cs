/*
 * Converts values and arrays into the bytes sent to the client. Numbers go through BitConverter,
 * so they follow the machine's byte order, which is little-endian on most platforms. Strings
 * become UTF-8 without a byte order mark. The string and array helpers map null to null, and the
 * event handlers report that as NULL_ERR_CODE.
 */
using System;
using System.Text;


public static class EventHandlerUtil
{
	public static byte[] stringToBytes(System.String value)
	{
		if (value == null)
			return null;
		return new System.Text.UTF8Encoding().GetBytes(value);
	}
	
	public static byte[] booleanToBytes(bool value)
	{
		return BitConverter.GetBytes(value);
	}
	
	public static byte[] intToBytes(int value)
	{
		return BitConverter.GetBytes(value);
	}
	
	public static byte[] doubleToBytes(double value)
	{
		return BitConverter.GetBytes(value);
	}
	
	public static byte[] floatToBytes(float value)
	{
		return BitConverter.GetBytes(value);
	}
	
	public static byte[] shortToBytes(short value)
	{
		return BitConverter.GetBytes(value);
	}
	
	/// <summary>
	/// Concatenates 8 bytes per element in order, with element i at offset 8 * i. Example: 3
	/// doubles give 24 bytes. An empty array gives an empty, non-null result.
	/// </summary>
	public static byte[] doubleArrayToBytes(double[] array)
	{
		if (array == null)
			return null;
		
		byte[] bytes = new byte[array.Length * 8];
		byte[] doubleBytes = new byte[8];
		
		int position = 0;
		for (int count = 0; count < array.Length; count++)
		{
			doubleBytes = BitConverter.GetBytes(array[count]);
			
			for (int i = 0; i < 8; i++)
			{
				bytes[position++] = doubleBytes[i];
			}
		}
		return bytes;
	}
	
	/// <summary>
	/// Same layout as doubleArrayToBytes with 4 bytes per element; intArrayToBytes below does the
	/// same for ints.
	/// </summary>
	public static byte[] floatArrayToBytes(float[] array)
	{
		if (array == null)
			return null;
		
		byte[] bytes = new byte[array.Length * 4];
		byte[] floatBytes = new byte[4];
		
		int position = 0;
		for (int count = 0; count < array.Length; count++)
		{
			floatBytes = BitConverter.GetBytes(array[count]);
			
			for (int i = 0; i < 4; i++)
			{
				bytes[position++] = floatBytes[i];
			}
		}
		return bytes;
	}
	
	public static byte[] intArrayToBytes(int[] array)
	{
		if (array == null)
			return null;
		
		byte[] bytes = new byte[array.Length * 4];
		byte[] intBytes = new byte[4];
		
		int position = 0;
		for (int count = 0; count < array.Length; count++)
		{
			intBytes = BitConverter.GetBytes(array[count]);
			
			for (int i = 0; i < 4; i++)
			{
				bytes[position++] = intBytes[i];
			}
		}
		return bytes;
	}
}
