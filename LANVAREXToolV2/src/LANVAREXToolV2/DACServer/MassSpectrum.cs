/*
 * Pairs intensities with an mz axis held in one of two forms: an explicit array, or a compacted
 * start and interval from which each value is computed. A null _mz marks the compacted form.
 * Serialization writes either the array or the two doubles, then the intensities.
 * spectrumSizeInBytes must match that layout exactly, because DefaultSpectralSample sizes its
 * buffer from it.
 */
using System;

namespace JalneLin.Remote
{
	public class MassSpectrum : Spectrum
	{
		private object _mz;
		private double _mzStart = Double.NaN;
		private double _mzInterval = Double.NaN;
		
		/// <summary>
		/// If direct is true, the caller's arrays are kept. If false, they are copied, so the
		/// caller's later edits do not reach this spectrum.
		/// </summary>
		public MassSpectrum(object mz, object intensity, bool direct) : base(intensity, direct)
		{
			this._mz = direct?mz:copy(mz);
		}
		
		/// <summary>
		/// No mz array is stored, so isCompacted reports true.
		/// </summary>
		public MassSpectrum(double mzStart, double mzInterval, object intensity, bool direct) : base(intensity, direct)
		{
			this._mzStart = mzStart;
			this._mzInterval = mzInterval;
		}
		
		/// <summary>
		/// The intensities and any mz array are copied, never shared with the source spectrum.
		/// </summary>
		public MassSpectrum(MassSpectrum ms) : base(ms._intensity, false)
		{
			this._mz = ms._mz == null?null:copy(ms._mz);
			this._mzStart = ms._mzStart;
			this._mzInterval = ms._mzInterval;
		}
		
		public double getMzStart()
		{
			return _mzStart;
		}
		
		public double getMzInterval()
		{
			return _mzInterval;
		}
		
		public bool isCompacted()
		{
			return _mz == null;
		}

		/// <summary>
		/// Example, explicit form: 10 double mz values and 10 float intensities give 80 + 40 = 120
		/// bytes. The compacted form takes 16 bytes for start and interval, plus the intensities.
		/// </summary>
		public override int spectrumSizeInBytes()
		{
			if (!isCompacted())
				return sizeInBytes(_mz) + sizeInBytes(_intensity);
			else
				return 8 + 8 + sizeInBytes(_intensity);
		}

		public override int writeSpectrumAsBytes(int startOffset, byte[] array)
		{
			if (isCompacted())
			{
				byte[] doubleAsByte = EventHandlerUtil.doubleToBytes(_mzStart);
				System.Array.Copy(doubleAsByte, 0, array, startOffset, 8);
				startOffset += 8;

				doubleAsByte = EventHandlerUtil.doubleToBytes(_mzInterval);
				System.Array.Copy(doubleAsByte, 0, array, startOffset, 8);
				startOffset += 8;
			}
			else
			{
				startOffset = writeArray(_mz, startOffset, array);
			}
			
			return writeArray(_intensity, startOffset, array); 
		}
		
		/// <summary>
		/// Example, compacted form: start 100, interval 0.5 and index 4 give 102. Explicit arrays
		/// are indexed directly and the value is widened to double.
		/// </summary>
		public double getMZAtIndex(int index)
		{
			if (this._mz == null)
				return this._mzStart + (index * this._mzInterval);
			if (this._mz is int[])
				return ((int[]) this._mz)[index];
			if (this._mz is float[])
				return ((float[]) this._mz)[index];
			if (this._mz is double[])
				return ((double[]) this._mz)[index];
			if (this._mz is short[])
				return ((short[]) this._mz)[index];
			throw new System.NotSupportedException("MZ array was of an unsupported type! Only int, double, float and short arrays are supported!");
		}
		
		/// <summary>
		/// Always returns a new array. When compacted, it holds size() computed doubles; otherwise
		/// it is a copy of the stored mz array in its own element type.
		/// </summary>
		public object getMZArray()
		{
			object array;
			if (isCompacted())
			{
				int size = this.size();
				array = new double[size];
				for (int count = 0; count < size; count++)
				{
					((double[]) array)[count] = this._mzStart + (this._mzInterval * count);
				}
			}
			else
				array = this.copy(this._mz);
			
			return array;
		}
	}
}
