// Stand-in for the LabVIEW Run-Time Engine: not National Instruments' code. It moves values between
// the wrappers and the numbered slots of a VI call's data space.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NationalInstruments.LabVIEW.Interop
{
	public static class DataMarshal
	{
		public enum Marshal1DArray { UseMemCpy }

		public static void MarshalInputString(IntPtr parameterData, string value, int slot)
		{
			DataSpace.of(parameterData).slots[slot] = value;
		}

		public static void MarshalInputLVClass(IntPtr parameterData, LVClassRoot value, int slot, IntPtr lvClient)
		{
			DataSpace.of(parameterData).slots[slot] = value.refNum;
		}

		public static void MarshalInputUInt32(IntPtr parameterData, UInt32 value, int slot)
		{
			DataSpace.of(parameterData).slots[slot] = value;
		}

		public static void MarshalInputSgl(IntPtr parameterData, Single value, int slot)
		{
			DataSpace.of(parameterData).slots[slot] = value;
		}

		public static ErrorCluster MarshalOutputErrorClusterNew(IntPtr parameterData, int slot)
		{
			return DataSpace.of(parameterData).slots[slot] is ErrorCluster error ? error : new ErrorCluster();
		}

		public static LVClassRoot MarshalOutputLVClass(IntPtr parameterData, Type type, int slot, IntPtr lvClient)
		{
			object refNum = DataSpace.of(parameterData).slots[slot];
			return refNum == null ? null : (LVClassRoot)Activator.CreateInstance(type, refNum, IntPtr.Zero);
		}

		public static string MarshalOutputString(IntPtr parameterData, int slot)
		{
			return DataSpace.of(parameterData).slots[slot] as string;
		}

		public static Int32 MarshalOutputInt32(IntPtr parameterData, int slot)
		{
			return DataSpace.of(parameterData).slots[slot] is Int32 value ? value : 0;
		}

		/// <summary>Copies the Single array that the VI wrote into an unmanaged block: its dimension sizes as int32, then the elements.</summary>
		public static IntPtr GetDataPointerForArrayOut(IntPtr parameterData, Type type, int slot)
		{
			DataSpace dataSpace = DataSpace.of(parameterData);
			Array array = dataSpace.slots[slot] as Array ?? Array.CreateInstance(type.GetElementType(), new int[type.GetArrayRank()]);
			IntPtr block = Marshal.AllocHGlobal(4 * (array.Rank + array.Length));
			dataSpace.blocks.Add(block);
			int offset = 0;
			for (int dimension = 0; dimension < array.Rank; dimension++, offset += 4)
				Marshal.WriteInt32(block, offset, array.GetLength(dimension));
			foreach (Single value in array)
			{
				Marshal.WriteInt32(block, offset, BitConverter.SingleToInt32Bits(value));
				offset += 4;
			}
			return block;
		}

		public static Array CreateArrayOut(IntPtr block, Type type, out IntPtr elementPointer, out int[] lengths, out bool copied, Marshal1DArray mode)
		{
			lengths = new int[type.GetArrayRank()];
			for (int dimension = 0; dimension < lengths.Length; dimension++)
				lengths[dimension] = Marshal.ReadInt32(block, 4 * dimension);
			elementPointer = block + 4 * lengths.Length;
			copied = false;
			return Array.CreateInstance(type.GetElementType(), lengths);
		}

		/// <summary>The row-major index of the element at linear position i.</summary>
		public static int[] InitArrayIndex(int[] lengths, int rank, int i)
		{
			int[] index = new int[rank];
			for (int dimension = rank - 1; dimension >= 0; dimension--)
			{
				index[dimension] = i % lengths[dimension];
				i /= lengths[dimension];
			}
			return index;
		}

		public static void MarshalOutputSingleInArray(ref IntPtr elementPointer, Array array, int[] index, int size)
		{
			array.SetValue(BitConverter.Int32BitsToSingle(Marshal.ReadInt32(elementPointer)), index);
			elementPointer += size;
		}

		/// <summary>The stand-in hands out no .NET refnums, so there is nothing to release.</summary>
		public static void ReleaseDotNetCookies(List<Int32> cookies)
		{
		}
	}
}
