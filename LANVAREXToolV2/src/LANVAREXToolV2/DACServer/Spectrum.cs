/*
 * Base for spectra whose intensities are kept as an untyped object, which must be an int, double,
 * float or short array. Each helper tests those four array types in turn and throws
 * NotSupportedException for anything else. A null reference passes none of the type tests, so it
 * throws as well. Subclasses add their own axis, report their total byte count through
 * spectrumSizeInBytes and write their bytes with writeArray. DefaultSpectralSample allocates its
 * buffer from that byte count before writing.
 */
using System;

namespace JalneLin.Remote
{
	public abstract class Spectrum
	{
		protected object _intensity;
		public abstract int spectrumSizeInBytes();
		public abstract int writeSpectrumAsBytes(int startOffset, byte[] array);

		/// <summary>
		/// If direct is true, the caller's array is stored. If false, a copy is stored, so the
		/// caller's later edits do not show up here.
		/// </summary>
		protected Spectrum(System.Object intensity, bool direct)
		{
			this._intensity = direct?intensity:copy(intensity);
		}
		
		/// <summary>
		/// Number of intensity points. This is also the count written in an encoded spectrum's
		/// header and the length of a computed axis.
		/// </summary>
		public int size()
		{
			if (this._intensity is int[])
				return ((int[]) this._intensity).Length;
			if (this._intensity is double[])
				return ((double[]) this._intensity).Length;
			if (this._intensity is float[])
				return ((float[]) this._intensity).Length;
			if (this._intensity is short[])
				return ((short[]) this._intensity).Length;
			throw new System.NotSupportedException("Object was of an unsupported type! Only int, double, float and short arrays are supported!");
		}
		
		/// <summary>
		/// Size is element count times element width: 4 for int and float, 8 for double, 2 for
		/// short. Example: 100 shorts give 200 bytes.
		/// </summary>
		protected int sizeInBytes(System.Object array)
		{
			int length, multiplier;
			
			if (array is int[])
			{
				length = ((int[]) array).Length; multiplier = 4;
			}
			else if (array is double[])
			{
				length = ((double[]) array).Length; multiplier = 8;
			}
			else if (array is float[])
			{
				length = ((float[]) array).Length; multiplier = 4;
			}
			else if (array is short[])
			{
				length = ((short[]) array).Length; multiplier = 2;
			}
			else
			{
				throw new System.NotSupportedException("Object was of an unsupported type! Only int, double, float and short arrays are supported!");
			}
			
			return length * multiplier;
		}
		
		/// <summary>
		/// Writes each element through EventHandlerUtil and returns the offset just past the last
		/// byte written. Calls therefore chain, so the intensities start where the axis ended.
		/// destination must have room, or Array.Copy throws.
		/// </summary>
		protected int writeArray(System.Object array, int startOffset, byte[] destination)
		{
			byte[] bytes;
			int length;
			
			if (array is int[])
			{
				length = ((int[]) array).Length;
				for (int count = 0; count < length; count++)
				{
					bytes = EventHandlerUtil.intToBytes(((int[]) array)[count]);
					System.Array.Copy(bytes, 0, destination, startOffset, 4);
					startOffset += 4;
				}
			}
			else if (array is double[])
			{
				length = ((double[]) array).Length;
				for (int count = 0; count < length; count++)
				{
					bytes = EventHandlerUtil.doubleToBytes(((double[]) array)[count]);
					System.Array.Copy(bytes, 0, destination, startOffset, 8);
					startOffset += 8;
				}
			}
			else if (array is float[])
			{
				length = ((float[]) array).Length;
				for (int count = 0; count < length; count++)
				{
					bytes = EventHandlerUtil.floatToBytes(((float[]) array)[count]);
					System.Array.Copy(bytes, 0, destination, startOffset, 4);
					startOffset += 4;
				}
			}
			else if (array is short[])
			{
				length = ((short[]) array).Length;
				for (int count = 0; count < length; count++)
				{
					bytes = EventHandlerUtil.shortToBytes(((short[]) array)[count]);
					System.Array.Copy(bytes, 0, destination, startOffset, 2);
					startOffset += 2;
				}
			}
			else
			{
				throw new System.NotSupportedException("Object was of an unsupported type! Only int, double, float and short arrays are supported!");
			}
			return startOffset;
		}
		
		/// <summary>
		/// Returns a new array of the same element type holding the same values.
		/// </summary>
		protected System.Object copy(System.Object array)
		{
			System.Object tmpArray = null;
			int length = 0;
			
			if (array is int[])
			{
				length = ((int[]) array).Length;
				tmpArray = new int[length];
				System.Array.Copy((int[]) array, 0, (int[]) tmpArray, 0, length);
			}
			else if (array is double[])
			{
				length = ((double[]) array).Length;
				tmpArray = new double[length];
				System.Array.Copy((double[]) array, 0, (double[]) tmpArray, 0, length);
			}
			else if (array is float[])
			{
				length = ((float[]) array).Length;
				tmpArray = new float[length];
				System.Array.Copy((float[]) array, 0, (float[]) tmpArray, 0, length);
			}
			else if (array is short[])
			{
				length = ((short[]) array).Length;
				tmpArray = new short[length];
				System.Array.Copy((short[]) array, 0, (short[]) tmpArray, 0, length);
			}
			else
			{
				throw new System.NotSupportedException("Object was of an unsupported type! Only int, double, float and short arrays are supported!");
			}
			
			return tmpArray;
		}
		
		/// <summary>
		/// The stored value is widened to double. An index out of range throws from the array
		/// access.
		/// </summary>
		public double getIntensityAtIndex(int index)
		{
			if (this._intensity is int[])
				return ((int[]) this._intensity)[index];
			if (this._intensity is float[])
				return ((float[]) this._intensity)[index];
			if (this._intensity is double[])
				return ((double[]) this._intensity)[index];
			if (this._intensity is short[])
				return ((short[]) this._intensity)[index];
			throw new System.NotSupportedException("Intensity was of an unsupported type! Only int, double, float and short arrays are supported!");
		}
		
		/// <summary>
		/// Returns a copy, so callers cannot change the stored intensities.
		/// </summary>
		public System.Object getIntensityArray()
		{
			return copy(this._intensity);
		}
	}
}
