/*
 * Mirrors MassSpectrum for a ToF axis: either an explicit array or a compacted start and interval,
 * with a null _tof marking the compacted form. The axis is serialized ahead of the intensities.
 * DefaultSpectralSample marks a compacted instance as COMPACTED_TOF and an explicit one as
 * FULL_MASS.
 */
using System;

namespace JalneLin.Remote
{
	public class ToFSpectrum:Spectrum
	{
		private System.Object _tof;
		private double _tofStart = Double.NaN;
		private double _tofInterval = Double.NaN;
		
		/// <summary>
		/// If direct is true, the given arrays are kept. If false, both are copied.
		/// </summary>
		public ToFSpectrum(System.Object tof, System.Object intensity, bool direct):base(intensity, direct)
		{
			this._tof = direct?tof:copy(tof);
		}
		
		public ToFSpectrum(double tofStart, double tofInterval, System.Object intensity, bool direct) : base(intensity, direct)
		{
			this._tofStart = tofStart;
			this._tofInterval = tofInterval;
		}
		
		public ToFSpectrum(ToFSpectrum ts) : base(ts._intensity, false)
		{
			this._tof = ts._tof == null?null:copy(ts._tof);
			this._tofStart = ts._tofStart;
			this._tofInterval = ts._tofInterval;
		}
		
		public double getTofStart()
		{
			return _tofStart;
		}
		
		public double getTofInterval()
		{
			return _tofInterval;
		}
		
		public bool isCompacted()
		{
			return _tof == null;
		}

		/// <summary>
		/// Example: 50 int ToF values with 50 int intensities give 200 + 200 = 400 bytes. The
		/// compacted form takes 16 bytes for start and interval, plus the intensities.
		/// </summary>
		public override int spectrumSizeInBytes()
		{
			if (!isCompacted())
				return sizeInBytes(_tof) + sizeInBytes(_intensity);
			else
				return 8 + 8 + sizeInBytes(_intensity);
		}

		public override int writeSpectrumAsBytes(int startOffset, byte[] array)
		{
			if (isCompacted())
			{
				byte[] doubleAsByte = EventHandlerUtil.doubleToBytes(_tofStart);
				System.Array.Copy(doubleAsByte, 0, array, startOffset, 8);
				startOffset += 8;

				doubleAsByte = EventHandlerUtil.doubleToBytes(_tofInterval);
				System.Array.Copy(doubleAsByte, 0, array, startOffset, 8);
				startOffset += 8;
			}
			else
			{
				startOffset = writeArray(_tof, startOffset, array);
			}

			return writeArray(_intensity, startOffset, array);
		}
		
		/// <summary>
		/// Example, compacted form: start 2.0, interval 0.25 and index 8 give 4.0. Unlike
		/// getMZAtIndex, an unsupported array type returns 0 rather than throwing.
		/// </summary>
		public double getTofAtIndex(int index)
		{
			if (this._tof == null)
				return this._tofStart + (index * this._tofInterval);
			if (this._tof is int[])
				return ((int[]) this._tof)[index];
			if (this._tof is float[])
				return ((float[]) this._tof)[index];
			if (this._tof is double[])
				return ((double[]) this._tof)[index];
			if (this._tof is short[])
				return ((short[]) this._tof)[index];
			return 0;
		}
		
		/// <summary>
		/// Returns a new array on each call. When compacted, it holds size() computed doubles;
		/// otherwise it is a copy of the stored array.
		/// </summary>
		public System.Object getTofArray()
		{
			System.Object array;
			if (isCompacted())
			{
				int size = this.size();
				array = new double[size];
				for (int count = 0; count < size; count++)
				{
					((double[]) array)[count] = this._tofStart + (this._tofInterval * count);
				}
			}
			else
				array = this.copy(this._tof);
			
			return array;
		}
	}
}
