/*
 * Turns numbered get and set commands from a remote client into calls on abstract device hooks
 * that a subclass supplies, and encodes each answer as bytes through EventHandlerUtil. onGetEvent
 * returns one byte array, onMulitpleGetEvent returns an array with one entry per spectrum or text
 * item, and onSetEvent returns nothing. Each of the three first resets _errorCode to SUCCESS, so
 * getErrorCode must be read after the call it describes and before the next one. GET_SEQ_READ and
 * GET_DIRECT_READ store the sample they read in _currentSample. GET_MS1, GET_MS2, GET_MS2ION and
 * GET_MS2_SCAN_ACQUISTION_TIME all read that stored sample, so a read command has to come first.
 */
using System;

namespace JalneLin.Remote
{

    /// <summary>
    /// Subclass of AbstractObjectEventHandler implementing defaults for mass spec specific events.
    /// </summary>
    public abstract class AbstractMSObjectEventHandler : AbstractObjectEventHandler
    {

        //Result flag for get calls. Extending classes can signal malformed device handlers
        protected const byte NULL_ERR_CODE = 101;

        /// <summary>
        /// Outcome of the most recent event call on this instance. It is SUCCESS unless the answer
        /// was emptied because of a null, in which case it is NULL_ERR_CODE.
        /// </summary>
        protected byte _errorCode;
        /// <summary>
        /// Sample from the last sequential or direct read. It stays until the next read replaces
        /// it, and it is null if that read returned null.
        /// </summary>
        protected AbstractSpectralSample _currentSample;

        //Methods to forward to the device handler
        protected abstract void setOpenReader(System.String file);
        protected abstract void setCloseReader();
        protected abstract void setPreferredStorage(byte type);
        protected abstract void setPreferredIonPolarity(byte type);
        protected abstract double getStartTime();
        protected abstract double getRunTime();
        protected abstract double getSamplingRate();
        protected abstract int getNumberOfSamples();
        protected abstract int getNumberOfSpectra();
        protected abstract bool getHasScanAquisitionTime();
        protected abstract bool getHasProfileData();
        protected abstract bool getHasCalibrationData();
        protected abstract double[] getCalibrationCoefficients();
        protected abstract double[] getScanAcquisitionTime();
        protected abstract System.String getKeyValue(System.String key);
        protected abstract byte getMSScanLevel();
        protected abstract System.String[] getMiscInfo();
        protected abstract byte getIonPolarity();
        protected abstract AbstractSpectralSample getReadSequential();
        protected abstract AbstractSpectralSample getReadDirect(int index);

        //List of GET commands
        private const byte GET_START_TIME = 0;
        private const byte GET_RUN_TIME = 1;
        private const byte GET_SAMPLING_RATE = 2;
        private const byte GET_NUM_OF_SAMPLES = 3;
        private const byte GET_NUM_OF_SPECTRA = 4;
        private const byte GET_SCAN_ACQUISITION_TIME = 5;
        private const byte GET_MISC_INFO = 6;
        private const byte GET_HAS_SCAN_ACQUISITION_TIME = 7;
        private const byte GET_HAS_PROFILE_DATA = 8;
        private const byte GET_CALIBRATION_COEFFICIENTS = 9;
        private const byte GET_KEY_VALUE = 10;
        private const byte GET_HAS_CALIBRATION_DATA = 11;
        public const byte GET_ION_POLARITY = 12;
        /// <summary>
        /// Codes 20 to 26 concern samples and spectra. Codes 13 to 19 have no case here, and codes
        /// from 101 up are used by subclasses such as AbstractPluginDataIO.
        /// </summary>
        private const byte GET_SEQ_READ = 20;
        private const byte GET_DIRECT_READ = 21;
        private const byte GET_MS1 = 22;
        private const byte GET_MS2 = 23;
        private const byte GET_MS2ION = 24;
        private const byte GET_MS2_SCAN_ACQUISTION_TIME = 25;
        private const byte GET_MS_SCAN_LEVEL = 26;

        //List of SET commands
        public const byte SET_OPEN_READER = 0;
        /// <summary>
        /// Set codes reuse the numbers 0 to 3 of the get codes. They do not clash because
        /// onSetEvent and onGetEvent dispatch separately.
        /// </summary>
        public const byte SET_CLOSE_READER = 1;
        public const byte SET_STORAGE_TYPE = 2;
        public const byte SET_PREFERRED_ION_POLARITY = 3;

        //Possible MS scan types
        public const byte MSMS_UNKNOWN = 255;
        /// <summary>
        /// MS_SCAN is also the initial scan level in DefaultMSObjectEventHandler and the one its
        /// reset restores.
        /// </summary>
        public const byte MS_OTHER = 0;
        public const byte MS_SCAN = 1;
        public const byte MSMS_MRM = 2;
        public const byte MSMS_PRODUCT_ION = 3;
        public const byte MSMS_PRECURSOR_ION = 4;
        public const byte MSMS_NEUTRAL_LOSS = 5;
        public const byte MSMS_NEUTRAL_GAIN = 6;
        public const byte MSMS_EVENT = 7;

        //Storage constants
        protected const byte BOTH_TYPE = 0;
        protected const byte MS_TYPE = 1;
        protected const byte MS_MS_TYPE = 2;
        /// <summary>
        /// Values for SET_STORAGE_TYPE. DefaultMSObjectEventHandler stores the chosen value, and
        /// its reset restores PEAK_STORAGE.
        /// </summary>
        public const byte PEAK_STORAGE = 0;
        public const byte PROFILE_STORAGE = 1;

        //Possible ion polarities
        public const byte UNSPECIFIED_POLARITY = 0;
        /// <summary>
        /// Codes sent by GET_ION_POLARITY and accepted by SET_PREFERRED_ION_POLARITY.
        /// DefaultMSObjectEventHandler labels any value outside 1 to 3 as unspecified.
        /// </summary>
        public const byte NEGATIVE_POLARITY = 1;
        public const byte POSITIVE_POLARITY = 2;
        public const byte MIXED_POLARITY = 3;

        /// <summary>
        /// Numbers go out through BitConverter in machine byte order: 8 bytes per double and 4 per
        /// int. Commands without a case here fall through with data still null, including GET_MS1,
        /// GET_MS2 and GET_MISC_INFO, which only onMulitpleGetEvent handles.
        /// </summary>
        public override byte[] onGetEvent(byte command, System.String[] args)
        {
            byte[] data = null;
            _errorCode = SUCCESS;

            switch (command)
            {
                case GET_START_TIME:
                    data = EventHandlerUtil.doubleToBytes(getStartTime());
                    break;

                case GET_RUN_TIME:
                    data = EventHandlerUtil.doubleToBytes(getRunTime());
                    break;

                case GET_SAMPLING_RATE:
                    data = EventHandlerUtil.doubleToBytes(getSamplingRate());
                    break;

                case GET_NUM_OF_SAMPLES:
                    data = EventHandlerUtil.intToBytes(getNumberOfSamples());
                    break;

                case GET_NUM_OF_SPECTRA:
                    data = EventHandlerUtil.intToBytes(getNumberOfSpectra());
                    break;

                case GET_SCAN_ACQUISITION_TIME:
                    data = EventHandlerUtil.doubleArrayToBytes(getScanAcquisitionTime());
                    break;

                case GET_KEY_VALUE:
                    data = EventHandlerUtil.stringToBytes(getKeyValue(args[0]));
                    break;

                case GET_SEQ_READ:
                    // The sample is stored before encoding so that later GET_MS1, GET_MS2 and MS2
                    // queries read the same one. Only the 9-byte header from readAttToBytes is
                    // returned here.
                    _currentSample = getReadSequential();
                    data = readAttToBytes(_currentSample);
                    break;

                case GET_DIRECT_READ:
                    // Int32.Parse uses the current culture. A non-numeric index throws
                    // FormatException, and this method does not catch it.
                    _currentSample = getReadDirect(System.Int32.Parse(args[0]));
                    data = readAttToBytes(_currentSample);
                    break;

                case GET_MS2ION:
                    // Reads the stored sample directly, so this command requires an earlier
                    // successful read command.
                    data = EventHandlerUtil.doubleArrayToBytes(_currentSample.getMS2Ions());
                    break;

                case GET_MS2_SCAN_ACQUISTION_TIME:
                    data = EventHandlerUtil.doubleArrayToBytes(_currentSample.getMS2ScanAquisitionTime());
                    break;

                case GET_MS_SCAN_LEVEL:
                    // Scan level, polarity and the three flags each go out as a single byte; the
                    // flags are encoded as 1 for true and 0 for false.
                    byte level = getMSScanLevel();
                    data = new byte[1];
                    data[0] = level;
                    break;

                case GET_HAS_SCAN_ACQUISITION_TIME:
                    byte hasSAT = getHasScanAquisitionTime() ? (byte)1 : (byte)0;
                    data = new byte[1];
                    data[0] = hasSAT;
                    break;

                case GET_HAS_PROFILE_DATA:
                    byte hasPD = getHasProfileData() ? (byte)1 : (byte)0;
                    data = new byte[1];
                    data[0] = hasPD;
                    break;

                case GET_CALIBRATION_COEFFICIENTS:
                    data = EventHandlerUtil.doubleArrayToBytes(getCalibrationCoefficients());
                    break;

                case GET_HAS_CALIBRATION_DATA:
                    byte hasCD = getHasCalibrationData() ? (byte)1 : (byte)0;
                    data = new byte[1];
                    data[0] = hasCD;
                    break;

                case GET_ION_POLARITY:
                    byte polarity = getIonPolarity();
                    data = new byte[1];
                    data[0] = polarity;
                    break;
            }

            // Covers both a null from a hook or encoder and an unrecognised command. The client
            // receives a zero-length array, and getErrorCode reports NULL_ERR_CODE (101).
            if (data == null)
            {
                data = new byte[0];
                _errorCode = NULL_ERR_CODE;
            }
            return data;
        }

        /// <summary>
        /// args[0] carries the file name or the byte value as text. Unknown commands do nothing and
        /// leave SUCCESS. Byte.Parse throws for text outside 0 to 255, and nothing here catches it.
        /// </summary>
        public override void onSetEvent(byte command, System.String[] args)
        {
            _errorCode = SUCCESS;

            switch (command)
            {
                case SET_OPEN_READER:
                    setOpenReader(args[0]);
                    break;

                case SET_CLOSE_READER:
                    setCloseReader();
                    break;

                case SET_STORAGE_TYPE:
                    setPreferredStorage(System.Byte.Parse(args[0]));
                    break;

                case SET_PREFERRED_ION_POLARITY:
                    setPreferredIonPolarity(System.Byte.Parse(args[0]));
                    break;

            }
        }

        /// <summary>
        /// For GET_MS1 and GET_MS2, each entry is one encoded spectrum from _currentSample, in
        /// index order. For GET_MISC_INFO, each entry is one UTF-8 string. A sample with zero
        /// spectra gives a non-null, zero-length array and keeps SUCCESS.
        /// </summary>
        public override byte[][] onMulitpleGetEvent(byte command, System.String[] args)
        {
            byte[][] data = null;
            _errorCode = SUCCESS;
            
            switch (command)
            {
                case GET_MS1:
                    // Example: a sample with 3 MS1 spectra yields a 3-entry array, where entry i
                    // holds the bytes of getMSSpectrumAt(i).
                    int ms1Size = _currentSample.getMS1Size();
                    data = new byte[ms1Size][];
                    for (int count1 = 0; count1 < ms1Size; count1++)
                    {
                        data[count1] = _currentSample.getMSSpectrumAt(count1);
                    }
                    break;

                case GET_MS2:
                    int ms2Size = _currentSample.getMS2Size();
                    data = new byte[ms2Size][];
                    for (int count2 = 0; count2 < ms2Size; count2++)
                    {
						data[count2] = _currentSample.getMS2SpectrumAt(count2);
                    }
                    break;

                case GET_MISC_INFO:
                    System.String[] misc = getMiscInfo();
                    data = new byte[misc.Length][];
                    for (int i = 0; i < misc.Length; i++)
                    {
                        data[i] = EventHandlerUtil.stringToBytes(misc[i]);
                    }
                    break;
            }
            
            if (data == null)
            {
                data = new byte[0][];
                _errorCode = NULL_ERR_CODE;
            }
            else
            {
                // A single null entry invalidates the whole answer. The partial list is dropped
                // and replaced by an empty one with NULL_ERR_CODE, so the client never receives a
                // list with a gap.
                for (int count = 0; count < data.Length; count++)
                {
                    if (data[count] == null)
                    {
                        data = new byte[0][];
                        _errorCode = NULL_ERR_CODE;
                        break;
                    }
                }
            }
            
            return data;
        }
        
        public override byte getErrorCode()
        {
            return this._errorCode;
        }

        /// <summary>Converts the spectrum into bytes and returns it.</summary>
        /// <param name="ss">Actual AbstractSpectralSample.</param>
        /// <returns>MS spectrum converted to bytes.</returns>
        protected byte[] readAttToBytes(AbstractSpectralSample ss)
        {
            // A null sample passes through as null, so onGetEvent reports NULL_ERR_CODE.
            if (ss == null)
            {
                return null;
            }
            
            //1 byte for type; 2 integers, 2 * 4 for length
            byte[] bytes = new byte[1 + 2 * 4];
            
            // The header is 9 bytes: scan type, MS1 count, then MS2 count. Example: type 1 with 3
            // MS1 and 0 MS2 spectra gives 01 03 00 00 00 00 00 00 00 on a little-endian machine.
            int position = 0;
            
            //type
            bytes[position++] = ss.msScanType;
            
            //length ms1
            byte[] len_ms1 = EventHandlerUtil.intToBytes(ss.getMS1Size());
            // The copy loops depend on intToBytes returning 4 bytes, which BitConverter does for
            // an int. The two counts therefore start at offsets 1 and 5.
            for (int i = 0; i < len_ms1.Length; i++)
            {
                bytes[position++] = len_ms1[i];
            }
            
            //length ms2
            byte[] len_ms2 = EventHandlerUtil.intToBytes(ss.getMS2Size());
            for (int i = 0; i < len_ms2.Length; i++)
            {
                bytes[position++] = len_ms2[i];
            }
            
            return bytes;
        }
    }
}
