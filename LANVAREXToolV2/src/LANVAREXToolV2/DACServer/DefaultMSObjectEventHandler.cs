/*
 * Supplies the get half of AbstractMSObjectEventHandler from protected fields that a subclass
 * fills in, leaving opening, closing and the two sample reads abstract. Each get hook returns its
 * field as it stands, without copying. The scan time and calibration flags only test whether their
 * array is null. Setting the preferred ion polarity also writes a readable label into the
 * misc-info dictionary, so GET_MISC_INFO and GET_KEY_VALUE reflect it. reset returns most fields
 * to defaults and empties that dictionary, label included.
 */
using System;
using System.Collections.Generic;

namespace JalneLin.Remote
{
    /// <summary>
    /// A base class for remote plugin arbitration, handling overhead common to most mass spec plugin implementations.
    /// </summary>
    /// <remarks>Instances that don't wish to implement base methods in the super constructor are advised to extend from <seealso cref="AbstractMSObjectEventHandler"/>.</remarks>
    public abstract class DefaultMSObjectEventHandler : AbstractMSObjectEventHandler
    {
        /// <summary>
        /// Null means no scan times. getHasScanAquisitionTime then reports false, and
        /// GET_SCAN_ACQUISITION_TIME answers with NULL_ERR_CODE.
        /// </summary>
        protected double[] _scanAcquisitionTimes;
        protected int _sampleCount;
        protected int _spectraCount;
        /// <summary>
        /// NaN marks a value that has not been set. It is sent as the bit pattern of NaN, not as an
        /// error.
        /// </summary>
        protected double _startTime = Double.NaN;
        protected double _runTime = Double.NaN;
        protected double _samplingRate = Double.NaN;
        /// <summary>
        /// Both preferred values are only recorded. Within this class, only setPreferredIonPolarity
        /// uses one of them, to build its label.
        /// </summary>
        protected byte _preferredStorage;
        protected byte _preferredIonPolarity;
        protected double[] _calibrationCoefficients;
        protected bool _isProfileAvailable;
        /// <summary>
        /// GET_ION_POLARITY reports this field, which is separate from _preferredIonPolarity.
        /// Neither the polarity setter nor reset changes it.
        /// </summary>
        protected byte _polarity;
        protected byte _msScanLevel = MS_SCAN;
        /// <summary>
        /// Key-to-value pairs served by GET_KEY_VALUE and, flattened into strings, by
        /// GET_MISC_INFO.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, string> _miscInfo = new System.Collections.Generic.Dictionary<string, string>();
        
        //Constants
        protected const System.String POLARITY_KEY = "Selected Ion Polarity";

        public DefaultMSObjectEventHandler()
        {
        }

        protected override void setPreferredStorage(byte type)
        {
            this._preferredStorage = type;
        }

        /// <summary>
        /// Values 1, 2 and 3 map to negative, positive and mixed. Any other value, including 0,
        /// maps to the unspecified label.
        /// </summary>
        protected override void setPreferredIonPolarity(byte type)
        {
            this._preferredIonPolarity = type;
            System.String modelPolarity = "";
            if (_preferredIonPolarity == NEGATIVE_POLARITY)
            {
                modelPolarity = "Negative Ion Mode";
            }
            else if (_preferredIonPolarity == POSITIVE_POLARITY)
            {
                modelPolarity = "Positive Ion Mode";
            }
            else if (_preferredIonPolarity == MIXED_POLARITY)
            {
                modelPolarity = "Mixed Ion Mode";
            }
            else
            {
                modelPolarity = "Unspecified Ion Mode";
            }

            // Dictionary.Add throws on a duplicate key, so any existing label is removed first.
            // Repeated calls therefore keep one entry that holds the latest label.
            if (_miscInfo.ContainsKey(POLARITY_KEY))
            {
                _miscInfo.Remove(POLARITY_KEY);
            }
            _miscInfo.Add(POLARITY_KEY, modelPolarity);

        }

        protected override double getStartTime()
        {
            return this._startTime;
        }
        
        protected override double getRunTime()
        {
            return this._runTime;
        }
        
        protected override double getSamplingRate()
        {
            return this._samplingRate;
        }
        
        protected override int getNumberOfSamples()
        {
            return this._sampleCount;
        }
        
        protected override int getNumberOfSpectra()
        {
            return this._spectraCount;
        }

        protected override System.Double[] getScanAcquisitionTime()
        {
            return this._scanAcquisitionTimes;
        }
        
        protected override bool getHasScanAquisitionTime()
        {
            return !(getScanAcquisitionTime() == null);
        }

        protected override bool getHasProfileData()
        {
            return _isProfileAvailable;
        }

        protected override bool getHasCalibrationData()
        {
            return !(getCalibrationCoefficients() == null);
        }

        protected override double[] getCalibrationCoefficients()
        {
            return _calibrationCoefficients;
        }

        protected override System.String getKeyValue(System.String key)
        {
            // Any lookup failure, whether a missing key or a null key, becomes an empty string.
            // The client cannot tell a missing key from an empty value.
            try
            {
                return this._miscInfo[key];
            }
            catch (System.Exception)
            {
                return "";
            }
        }

        protected override byte getMSScanLevel()
        {
            return this._msScanLevel;
        }

        protected override byte getIonPolarity()
        {
            return this._polarity;
        }

        /// <summary>
        /// Each item is key, a tab, then value, in the dictionary's enumeration order. An empty
        /// dictionary yields a zero-length array, which onMulitpleGetEvent answers with SUCCESS.
        /// </summary>
        protected override System.String[] getMiscInfo()
        {
            int size = _miscInfo.Count;
            System.String[] items = new System.String[size];

            int count = 0;
            foreach (var item in _miscInfo)
            {
                items[count++] = item.Key.ToString() + "\t" + item.Value.ToString();
            }
            return items;
        }

        /// <summary>
        /// Resets the handler to defaults.
        /// </summary>
        /// <remarks>
        /// Defaults the following :
        /// startTime, runTime, samplingRate - Double.NaN;
        /// sampleCount, spectraCount - 0;
        /// scanAcquisitionTime - null;
        /// calibrationCoefficients - new double[0];
        /// isProfileAvailable - false;
        /// msLevel - MS_SCAN;
        /// preferredStorage - PEAK_STORAGE;
        /// miscInfo - cleared;
        /// </remarks>
        protected virtual void  reset()
        {
            // _polarity and _preferredIonPolarity are left as they are. Clearing the dictionary
            // also drops the polarity label until the preference is set again.
            _startTime = Double.NaN;
            _runTime = Double.NaN;
            _samplingRate = Double.NaN;

            _sampleCount = 0;
            _spectraCount = 0;

            _scanAcquisitionTimes = null;
            // Unlike the initial null, an empty array makes getHasCalibrationData report true with
            // no coefficients.
            _calibrationCoefficients = new double[0];
            _isProfileAvailable = false;

            _msScanLevel = MS_SCAN;
            _preferredStorage = PEAK_STORAGE;

            _miscInfo.Clear();
        }
    }
}
