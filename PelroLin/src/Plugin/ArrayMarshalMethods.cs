#pragma warning disable 1591

namespace PelroLin
{
	using System;
	using NationalInstruments.LabVIEW.Interop;

	internal sealed class ArrayMarshalMethods
	{
		public static System.Array MarshalOutArrayOfSingle(IntPtr a, Type b)
		{
			int num;
			Array array = DataMarshal.CreateArrayOut(a, b, out IntPtr p, out int[] lengths, out bool flag, DataMarshal.Marshal1DArray.UseMemCpy);
			if (!flag)
			{
				num = array.Length;
				int rank = array.Rank;
            	for (int i = 0; i < num; i++)
            	{
					DataMarshal.MarshalOutputSingleInArray(ref p, array, DataMarshal.InitArrayIndex(lengths, rank, i), 0x4);
            	}
			}
			return array;
		}
	}
}
