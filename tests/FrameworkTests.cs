/*
 * Calls onGetEvent, onSetEvent and onMulitpleGetEvent directly with command bytes and string
 * arguments, and compares each answer with the EventHandlerUtil byte helpers. MSHandler sets
 * protected fields when a run opens and calls reset when it closes; DetectorIO answers from public
 * fields the tests fill in. Handler state carries over from call to call, so the order of events
 * in each test matters: an open or a read changes what the later gets answer. getErrorCode is
 * checked after calls that answer nothing, because those calls differ in whether they report 101
 * or 0.
 */
using System;
using System.IO;
using System.Text;
using JalneLin.Remote;
using Xunit;
using static EventHandlerUtil;
using static JalneLin.Remote.AbstractMSObjectEventHandler;

namespace Tests
{
	/// <summary>The DACServer framework's jobs through the handler calls that RemoteObjectServer makes.</summary>
	public class FrameworkTests
	{
		/// <summary>
		/// Shared empty argument array for commands that take no arguments; no test writes into it.
		/// </summary>
		private static readonly System.String[] none = new System.String[0];

		/// <summary>A mass-spec plug-in as one would write it: it fills the defaults when a run opens and resets them when it closes.</summary>
		private class MSHandler : DefaultMSObjectEventHandler
		{
			public System.String opened;
			public System.String[] misc;
			private AbstractSpectralSample[] _samples;

			public MSHandler(params AbstractSpectralSample[] samples)
			{
				_samples = samples;
			}

			/// <summary>
			/// Exposes the protected _preferredStorage so the first test can see what
			/// SET_STORAGE_TYPE stored and what reset brings back.
			/// </summary>
			public byte storage { get { return _preferredStorage; } }

			/// <summary>
			/// Every value set here differs from what the first test expects after close, so each
			/// check shows whether open took effect.
			/// </summary>
			protected override void setOpenReader(System.String file)
			{
				opened = file;
				_startTime = 0.5;
				_runTime = 12;
				_samplingRate = 4;
				_sampleCount = 48;
				_spectraCount = 96;
				_scanAcquisitionTimes = new double[] { 0.5, 0.75 };
				_calibrationCoefficients = new double[] { 1.5, 2 };
				_isProfileAvailable = true;
				_polarity = POSITIVE_POLARITY;
				_msScanLevel = 2;
			}

			/// <summary>
			/// The first test relies on reset to return every field to the values it checks after
			/// SET_CLOSE_READER.
			/// </summary>
			protected override void setCloseReader() { reset(); }
			/// <summary>
			/// A null misc falls back to the base answer; the third test sets an array with a null
			/// item to get code 101.
			/// </summary>
			protected override System.String[] getMiscInfo() { return misc ?? base.getMiscInfo(); }
			/// <summary>
			/// Sequential reads always hand out the first sample, so command 20 in the second test
			/// gets first.
			/// </summary>
			protected override AbstractSpectralSample getReadSequential() { return _samples[0]; }
			protected override AbstractSpectralSample getReadDirect(int index) { return _samples[index]; }
		}

		/// <summary>A device plug-in as one would write it.</summary>
		private class DetectorIO : AbstractPluginDataIO
		{
			public DeviceInfo info;
			public double[] channel;
			public System.String selected, opened;

			protected override DeviceInfo getDeviceInfo() { return info; }
			protected override double[] getSingleChannelArray() { return channel; }
			protected override void setSelectedDevice(System.String deviceId) { selected = deviceId; }
			protected override void setOpenReader(System.String file) { opened = file; }
			protected override void setCloseReader() { }
			protected override void setPreferredStorage(byte type) { }
			protected override void setPreferredIonPolarity(byte type) { }
			protected override double getStartTime() { return 0; }
			protected override double getRunTime() { return 0; }
			protected override double getSamplingRate() { return 0; }
			/// <summary>
			/// Command 3 answers this 7 in the last test, as it answers the sample count of 48 for
			/// MSHandler.
			/// </summary>
			protected override int getNumberOfSamples() { return 7; }
			protected override int getNumberOfSpectra() { return 0; }
			protected override bool getHasScanAquisitionTime() { return false; }
			protected override bool getHasProfileData() { return false; }
			protected override bool getHasCalibrationData() { return false; }
			protected override double[] getCalibrationCoefficients() { return null; }
			protected override double[] getScanAcquisitionTime() { return null; }
			protected override System.String getKeyValue(System.String key) { return null; }
			protected override byte getMSScanLevel() { return MS_SCAN; }
			protected override System.String[] getMiscInfo() { return null; }
			protected override byte getIonPolarity() { return UNSPECIFIED_POLARITY; }
			protected override AbstractSpectralSample getReadSequential() { return null; }
			protected override AbstractSpectralSample getReadDirect(int index) { return null; }
		}

		[Fact]
		public void answersRunEventsStoresPreferencesAndResetsToDefaults()
		{
			MSHandler handler = new MSHandler();
			// SET_OPEN_READER passes its first argument to setOpenReader.
			handler.onSetEvent(SET_OPEN_READER, new[] { "run.raw" });
			Assert.Equal("run.raw", handler.opened);
			// Commands 0 to 4 answer what setOpenReader set: 0.5, 12 and 4 as doubles, then 48 and
			// 96 as int32s; command 5 answers the scan time array.
			Assert.Equal(doubleToBytes(0.5), handler.onGetEvent(0, none));
			Assert.Equal(doubleToBytes(12), handler.onGetEvent(1, none));
			Assert.Equal(doubleToBytes(4), handler.onGetEvent(2, none));
			Assert.Equal(intToBytes(48), handler.onGetEvent(3, none));
			Assert.Equal(intToBytes(96), handler.onGetEvent(4, none));
			Assert.Equal(doubleArrayToBytes(new double[] { 0.5, 0.75 }), handler.onGetEvent(5, none));
			// Commands 7, 8 and 11 answer the single byte 1 while the run is open; after close 7
			// and 8 drop to 0 and 11 stays 1.
			Assert.Equal(new byte[] { 1 }, handler.onGetEvent(7, none));
			Assert.Equal(new byte[] { 1 }, handler.onGetEvent(8, none));
			Assert.Equal(doubleArrayToBytes(new double[] { 1.5, 2 }), handler.onGetEvent(9, none));
			Assert.Equal(new byte[] { 1 }, handler.onGetEvent(11, none));
			Assert.Equal(new byte[] { POSITIVE_POLARITY }, handler.onGetEvent(12, none));
			Assert.Equal(new byte[] { 2 }, handler.onGetEvent(26, none));

			// The argument "1" is expected to become PROFILE_STORAGE; after close the storage is
			// PEAK_STORAGE again.
			handler.onSetEvent(SET_STORAGE_TYPE, new[] { "1" });
			Assert.Equal(PROFILE_STORAGE, handler.storage);
			// Command 10 looks up the key "Selected Ion Polarity" and answers "Negative Ion Mode"
			// for polarity "1"; after "2", command 6 lists the same key as one "key\tvalue" item
			// reading Positive Ion Mode.
			handler.onSetEvent(SET_PREFERRED_ION_POLARITY, new[] { "1" });
			Assert.Equal(stringToBytes("Negative Ion Mode"), handler.onGetEvent(10, new[] { "Selected Ion Polarity" }));
			handler.onSetEvent(SET_PREFERRED_ION_POLARITY, new[] { "2" });
			Assert.Equal(new[] { stringToBytes("Selected Ion Polarity\tPositive Ion Mode") }, handler.onMulitpleGetEvent(6, none));

			// After close the doubles answer NaN, the counts 0, two flags 0, the arrays and misc
			// lookups nothing, and the scan level MS_SCAN.
			handler.onSetEvent(SET_CLOSE_READER, none);
			foreach (byte command in new byte[] { 0, 1, 2 })
				Assert.Equal(doubleToBytes(Double.NaN), handler.onGetEvent(command, none));
			Assert.Equal(intToBytes(0), handler.onGetEvent(3, none));
			Assert.Equal(intToBytes(0), handler.onGetEvent(4, none));
			Assert.Equal(new byte[] { 0 }, handler.onGetEvent(7, none));
			Assert.Equal(new byte[] { 0 }, handler.onGetEvent(8, none));
			Assert.Empty(handler.onGetEvent(9, none));
			Assert.Equal(new byte[] { 1 }, handler.onGetEvent(11, none));
			Assert.Equal(new byte[] { MS_SCAN }, handler.onGetEvent(26, none));
			Assert.Equal(PEAK_STORAGE, handler.storage);
			Assert.Empty(handler.onGetEvent(10, new[] { "Selected Ion Polarity" }));
			Assert.Empty(handler.onMulitpleGetEvent(6, none));
		}

		[Fact]
		public void readsSamplesSequentiallyOrDirectlyThenTheirSpectraIonsAndTimes()
		{
			DefaultSpectralSample first = new DefaultSpectralSample(MS_SCAN);
			first.setMSSpectra(new Spectrum[] { new MassSpectrum(100.0, 0.5, new float[] { 1, 2 }, true) });
			DefaultSpectralSample second = new DefaultSpectralSample(MSMS_PRODUCT_ION);
			second.setMS2Spectra(new Spectrum[] { new MassSpectrum(new double[] { 50, 60 }, new int[] { 3, 4 }, true), new ToFSpectrum(2.0, 0.1, new short[] { 5 }, true) });
			second.setMS2Ions(new double[] { 250.5, 300 });
			second.setMS2ScanAquisitionTime(new double[] { 1.25, 1.5 });
			MSHandler handler = new MSHandler(first, second);

			// Expected: the scan type byte, then two little-endian int32s, 1 and 0, matching
			// first's one MS spectrum and no MS2 spectra; for second they are 0 and 2.
			Assert.Equal(new byte[] { MS_SCAN, 1, 0, 0, 0, 0, 0, 0, 0 }, handler.onGetEvent(20, none));
			// Command 22 answers the MS spectra of the sample read last, in the form
			// getMSSpectrumAt gives them.
			Assert.Equal(new[] { first.getMSSpectrumAt(0) }, handler.onMulitpleGetEvent(22, none));
			// Command 21 reads directly at the index in its argument, here "1", which makes second
			// the current sample.
			Assert.Equal(new byte[] { MSMS_PRODUCT_ION, 0, 0, 0, 0, 2, 0, 0, 0 }, handler.onGetEvent(21, new[] { "1" }));
			// second has no MS spectra, so command 22 now answers nothing, while 23, 24 and 25
			// answer its MS2 spectra, ions and acquisition times.
			Assert.Empty(handler.onMulitpleGetEvent(22, none));
			Assert.Equal(new[] { second.getMS2SpectrumAt(0), second.getMS2SpectrumAt(1) }, handler.onMulitpleGetEvent(23, none));
			Assert.Equal(doubleArrayToBytes(new double[] { 250.5, 300 }), handler.onGetEvent(24, none));
			Assert.Equal(doubleArrayToBytes(new double[] { 1.25, 1.5 }), handler.onGetEvent(25, none));
		}

		[Fact]
		public void answersNoBytesAndCode101ForANullAnswerANullItemOrAnUnknownCommand()
		{
			MSHandler handler = new MSHandler();
			// Before any open, command 5 has no array, so it answers no bytes and code 101; the
			// next good call, command 0 giving an 8-byte double, sets the code back to 0.
			Assert.Empty(handler.onGetEvent(5, none));
			Assert.Equal(101, handler.getErrorCode());
			Assert.Equal(8, handler.onGetEvent(0, none).Length);
			Assert.Equal(0, handler.getErrorCode());
			// An unknown command, 50 here, gives no bytes and 101 for both get kinds.
			Assert.Empty(handler.onGetEvent(50, none));
			Assert.Equal(101, handler.getErrorCode());

			// A single null item empties the whole misc answer and sets 101, rather than giving a
			// list with one item.
			handler.misc = new System.String[] { "Model\tX", null };
			Assert.Empty(handler.onMulitpleGetEvent(6, none));
			Assert.Equal(101, handler.getErrorCode());
			Assert.Empty(handler.onMulitpleGetEvent(50, none));
			Assert.Equal(101, handler.getErrorCode());
		}

		[Fact]
		public void devicePlugInAnswersItsInfoAndChannelAndHandsOnTheRest()
		{
			DetectorIO detector = new DetectorIO();
			// Null device info answers no bytes yet leaves code 0, unlike the null channel array
			// below, which gives 101.
			Assert.Empty(detector.onGetEvent(AbstractPluginDataIO.GET_DEVICE_INFO, none));
			Assert.Equal(0, detector.getErrorCode());
			detector.info = new DeviceInfo { devices = new[] { new Device { name = "UV", identifier = "uv1", sourceType = AbstractPluginDataIO.SINGLE_CHANNEL_SOURCE_TYPE } } };
			System.String xml = Encoding.UTF8.GetString(detector.onGetEvent(AbstractPluginDataIO.GET_DEVICE_INFO, none));
			Assert.StartsWith("<?xml", xml);
			// Spaces and line breaks are stripped first so the check does not depend on how the
			// XML is indented; SINGLE_CHANNEL_SOURCE_TYPE is expected to be written as 1.
			Assert.Contains("<Device><name>UV</name><identifier>uv1</identifier><sourceType>1</sourceType></Device>", xml.Replace(" ", "").Replace("\r", "").Replace("\n", ""));

			Assert.Empty(detector.onGetEvent(AbstractPluginDataIO.GET_SINGLE_CHANNEL_ARRAY, none));
			Assert.Equal(101, detector.getErrorCode());
			detector.channel = new double[] { 0.25, 0.5 };
			Assert.Equal(doubleArrayToBytes(detector.channel), detector.onGetEvent(AbstractPluginDataIO.GET_SINGLE_CHANNEL_ARRAY, none));

			// SET_ALTERNATE_DEVICE hands its first argument to setSelectedDevice.
			detector.onSetEvent(AbstractPluginDataIO.SET_ALTERNATE_DEVICE, new[] { "uv1" });
			Assert.Equal("uv1", detector.selected);
			Assert.Equal(intToBytes(7), detector.onGetEvent(3, none));
			detector.onSetEvent(SET_OPEN_READER, new[] { "run.raw" });
			Assert.Equal("run.raw", detector.opened);
		}

		/// <summary>A type byte, an int32 count, then each value as BinaryWriter writes it.</summary>
		private static byte[] spectrumBytes(byte type, int count, params object[] values)
		{
			MemoryStream bytes = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(bytes);
			writer.Write(type);
			writer.Write(count);
			foreach (object value in values)
				writer.Write((dynamic)value);
			return bytes.ToArray();
		}

		[Fact]
		public void writesSpectraFullOrCompactedAfterTheirPointCount()
		{
			MassSpectrum compactedMass = new MassSpectrum(100.0, 0.5, new float[] { 7, 8, 9 }, false);
			ToFSpectrum compactedToF = new ToFSpectrum(2.0, 0.25, new short[] { 3, 4 }, false);
			DefaultSpectralSample sample = new DefaultSpectralSample(MS_SCAN);
			sample.setMSSpectra(new Spectrum[] { new MassSpectrum(new double[] { 50, 60 }, new int[] { 1, 2 }, false), compactedToF, compactedMass });

			// A full mass spectrum is expected as the count, all masses as doubles, then all
			// intensities as int32s; the compacted ones as the count, a start and a step as
			// doubles, then the raw values.
			Assert.Equal(spectrumBytes(DefaultSpectralSample.FULL_MASS, 2, 50.0, 60.0, 1, 2), sample.getMSSpectrumAt(0));
			Assert.Equal(spectrumBytes(DefaultSpectralSample.COMPACTED_TOF, 2, 2.0, 0.25, (short)3, (short)4), sample.getMSSpectrumAt(1));
			Assert.Equal(spectrumBytes(DefaultSpectralSample.COMPACTED_MASS, 3, 100.0, 0.5, 7f, 8f, 9f), sample.getMSSpectrumAt(2));
			// Compacted spectra expand as start plus index times step: 2.0 + 1 × 0.25 = 2.25, and
			// 100.0, 100.5 and 101.0 for three points at step 0.5.
			Assert.Equal(new double[] { 2.0, 2.25 }, compactedToF.getTofArray());
			Assert.Equal(new double[] { 100.0, 100.5, 101.0 }, compactedMass.getMZArray());
		}
	}
}
