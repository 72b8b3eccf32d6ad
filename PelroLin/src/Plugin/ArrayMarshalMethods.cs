/*
 * Builds a managed Single array from a LabVIEW output array pointer, bulk-copying when DataMarshal
 * allows and otherwise reading elements one at a time.
 */
#pragma warning disable 1591

namespace PelroLin
{
	using System;
	using NationalInstruments.LabVIEW.Interop;

	internal sealed class ArrayMarshalMethods
	{
		public static System.Array MarshalOutArrayOfSingle(IntPtr arrayPointer, Type arrayType)
		{
			Array array = DataMarshal.CreateArrayOut(arrayPointer, arrayType, out IntPtr elementPointer, out int[] lengths, out bool copied, DataMarshal.Marshal1DArray.UseMemCpy);
			if (!copied)
			{
				int length = array.Length;
				int rank = array.Rank;
            	for (int i = 0; i < length; i++)
            	{
					// Flat index i becomes a per-dimension index, and elementPointer advances by
					// reference across calls.
					DataMarshal.MarshalOutputSingleInArray(ref elementPointer, array, DataMarshal.InitArrayIndex(lengths, rank, i), 0x4);
            	}
			}
			return array;
		}
	}
}
