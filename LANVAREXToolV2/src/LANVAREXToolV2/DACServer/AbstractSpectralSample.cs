/*
 * Describes one read sample as the handlers see it: a scan type byte, plus counts and per-index
 * byte encodings of its MS1 and MS2 spectra.
 */
namespace JalneLin.Remote
{
    public abstract class AbstractSpectralSample
    {
        public byte msScanType;

        //Abstract methods
        public abstract double[] getMS2Ions();
        public abstract int getMS1Size();
        public abstract byte[] getMSSpectrumAt(int index);
        public abstract int getMS2Size();
        public abstract byte[] getMS2SpectrumAt(int index);
        public abstract double[] getMS2ScanAquisitionTime();
    }
}
