/*
 * Holds one sample's MS1 and MS2 spectra together with its MS2 ions and scan times, and encodes
 * one spectrum at a time for the handler's GET_MS1 and GET_MS2 answers. The setters store the
 * caller's array reference as given. Every field starts as an empty array, so both sizes read 0
 * until they are set.
 */
using System;

namespace JalneLin.Remote
{
	
	public class DefaultSpectralSample:AbstractSpectralSample
	{
		public Spectrum[] msSpectra = new MassSpectrum[0];
		public Spectrum[] ms2Spectra = new MassSpectrum[0];
		public double[] ms2Ions = new double[0];
		public double[] ms2ScanTimes = new double[0];
		
		public const byte FULL_MASS = 0;
		public const byte COMPACTED_TOF = 1;
		public const byte COMPACTED_MASS = 2;
		
		public DefaultSpectralSample(byte scanType)
		{
			msScanType = scanType;
		}
		
		public override double[] getMS2Ions()
		{
			return ms2Ions;
		}
		
		public void  setMS2Ions(double[] ms2Ions)
		{
			this.ms2Ions = ms2Ions;
		}
		
		public override int getMS1Size()
		{
			return msSpectra.Length;
		}
		
		public override byte[] getMSSpectrumAt(int index)
		{
			return msToBytes(msSpectra[index]);
		}
		
		public void  setMSSpectra(Spectrum[] spectra)
		{
			this.msSpectra = spectra;
		}
		
		public override int getMS2Size()
		{
			return ms2Spectra.Length;
		}
		
		public override byte[] getMS2SpectrumAt(int index)
		{
			return msToBytes(ms2Spectra[index]);
		}
		
		public void  setMS2Spectra(Spectrum[] spectra)
		{
			this.ms2Spectra = spectra;
		}
		
		public override System.Double[] getMS2ScanAquisitionTime()
		{
			return ms2ScanTimes;
		}
		
		public void  setMS2ScanAquisitionTime(double[] times)
		{
			this.ms2ScanTimes = times;
		}

		/// <summary>
		/// Encoding is a type byte, then the point count from size() as 4 bytes, then the
		/// spectrum's own bytes. Only a compacted spectrum gets a COMPACTED type; an uncompacted
		/// ToFSpectrum is also marked FULL_MASS. Example: a compacted MassSpectrum with 10 float
		/// intensities takes 1 + 4 + 16 + 40 = 61 bytes.
		/// </summary>
		protected byte[] msToBytes(Spectrum spectra)
		{
			//1: spectrum type
			//4: spectrum count
			//spectrum size in bytes
			byte[] bytes = new byte[1 + 4 + spectra.spectrumSizeInBytes()];

			int count = spectra.size();

			byte type;
			if (spectra is MassSpectrum && ((MassSpectrum)spectra).isCompacted())
				type = COMPACTED_MASS;
			else if (spectra is ToFSpectrum && ((ToFSpectrum)spectra).isCompacted())
				type = COMPACTED_TOF;
			else type = FULL_MASS;

			int position = 0;
			bytes[position++] = type;

			byte[] count_array = EventHandlerUtil.intToBytes(count);
			for (int i = 0; i < count_array.Length; i++)
			{
				bytes[position++] = count_array[i];
			}

			spectra.writeSpectrumAsBytes(position, bytes);

			return bytes;
		}
	}
}
