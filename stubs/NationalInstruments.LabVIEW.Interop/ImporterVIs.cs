// Stand-in for the LabVIEW Run-Time Engine: not National Instruments' code. The LANVAREX data
// importer VIs, in managed code. A LANVAREX data file here is plain text, fields split by tabs or
// spaces, numbers in invariant culture: a line "wavelengths" with the wavelengths in nm (ascending),
// an optional line "filters" with wavelength ranges "lo-hi", then one line a scan: its time, then
// one absorbance a wavelength, scans in ascending time (see sample.txt).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace NationalInstruments.LabVIEW.Interop
{
	internal static class ImporterVIs
	{
		private sealed class DataFile
		{
			internal float[] wavelengths;
			internal string[] filters = new string[0];
			internal float[][] filterRanges = new float[0][];
			internal float[] times;
			internal float[][] absorbances;
		}

		private static readonly ConcurrentDictionary<IntPtr, DataFile> openFiles = new ConcurrentDictionary<IntPtr, DataFile>();
		private static int lastRefNum;
		private const string NOT_OPEN = "The PelroLin names no open LANVAREX file";

		/// <summary>The VIs by name; inputs in slots 0, 2, 3, 4, the output in slot 14.</summary>
		internal static readonly Dictionary<string, Action<object[]>> All = new Dictionary<string, Action<object[]>>
		{
			["Open_File"] = s => s[14] = open((string)s[0]),
			["Close_File"] = s =>
			{
				if (!openFiles.TryRemove((IntPtr)s[0], out _))
					throw fail(NOT_OPEN);
			},
			["Get_Filter_Names_Str"] = s => s[14] = string.Join("\t", file(s).filters),
			["Get_ABS_From_Scan_Number_2D"] = s => s[14] = absorbances(file(s), (uint)s[2], (float)s[3], (uint)s[4]),
			["Get_ABS_From_Time_2D"] = s =>
			{
				DataFile opened = file(s);
				s[14] = absorbances(opened, (uint)nearest(opened, (float)s[2]), (float)s[3], (uint)s[4]);
			},
			["Get_Filter_Intensity_2D"] = s => s[14] = filterIntensity(file(s), (string)s[2]),
			["Get_Number_Of_Scans"] = s => s[14] = file(s).times.Length,
			["Get_Times_2D"] = s => s[14] = row(file(s).times),
			["Get_Wavelengths_2D"] = s => s[14] = row(wavelengths(file(s), (float)s[2])),
			["Get_Number_Of_Filter_Times"] = s => s[14] = file(s).times.Length,
			["LANVAREX_Extra"] = s => extra(file(s), (float)s[2]),
		};

		private static VIAssemblyException fail(string reason)
		{
			return new VIAssemblyException(1, reason, null, null);
		}

		private static DataFile file(object[] slots)
		{
			if (!openFiles.TryGetValue((IntPtr)slots[0], out DataFile file))
				throw fail(NOT_OPEN);
			return file;
		}

		private static IntPtr open(string path)
		{
			DataFile file = new DataFile();
			try
			{
				List<string[]> lines = File.ReadAllLines(path)
					.Select(line => line.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries))
					.Where(fields => fields.Length > 0).ToList();
				if (lines[0][0] != "wavelengths")
					throw new FormatException("The first line is not the wavelengths");
				file.wavelengths = numbers(lines[0].Skip(1));
				lines.RemoveAt(0);
				if (lines.Count > 0 && lines[0][0] == "filters")
				{
					file.filters = lines[0].Skip(1).ToArray();
					file.filterRanges = file.filters.Select(filter => numbers(filter.Split('-'))).ToArray();
					lines.RemoveAt(0);
				}
				float[][] scans = lines.Select(numbers).ToArray();
				if (file.wavelengths.Length == 0 || scans.Length == 0 || scans.Any(scan => scan.Length != file.wavelengths.Length + 1)
					|| file.filterRanges.Any(range => range.Length != 2))
					throw new FormatException("The file holds no scans, or a scan or filter of the wrong size");
				file.times = scans.Select(scan => scan[0]).ToArray();
				file.absorbances = scans.Select(scan => scan.Skip(1).ToArray()).ToArray();
			}
			catch (Exception e)
			{
				throw new VIAssemblyException(7, path + ": " + e.Message, null, null);
			}
			IntPtr refNum = new IntPtr(Interlocked.Increment(ref lastRefNum));
			openFiles[refNum] = file;
			return refNum;
		}

		private static float[] numbers(IEnumerable<string> fields)
		{
			return fields.Select(field => float.Parse(field, CultureInfo.InvariantCulture)).ToArray();
		}

		private static float[,] row(float[] values)
		{
			float[,] row = new float[1, values.Length];
			for (int i = 0; i < values.Length; i++)
				row[0, i] = values[i];
			return row;
		}

		/// <summary>From the first wavelength by step up to the last.</summary>
		private static float[] wavelengths(DataFile file, float step)
		{
			if (step <= 0)
				throw fail("The step size must be greater than 0");
			float first = file.wavelengths[0];
			int count = (int)Math.Floor((file.wavelengths[file.wavelengths.Length - 1] - first) / step + 1e-4) + 1;
			return Enumerable.Range(0, count).Select(k => first + k * step).ToArray();
		}

		private static int nearest(DataFile file, float time)
		{
			int nearest = 0;
			for (int i = 1; i < file.times.Length; i++)
				if (Math.Abs(file.times[i] - time) < Math.Abs(file.times[nearest] - time))
					nearest = i;
			return nearest;
		}

		/// <summary>One row a scan from scan on, each the scan's absorbances linearly interpolated at the wavelengths by step.</summary>
		private static float[,] absorbances(DataFile file, uint scan, float step, uint scansToLoad)
		{
			float[] at = wavelengths(file, step);
			if (scan >= file.times.Length)
				throw fail("Scan " + scan + " is past the last scan");
			int rows = (int)Math.Min(scansToLoad, file.times.Length - scan);
			float[,] result = new float[rows, at.Length];
			for (int r = 0; r < rows; r++)
			{
				float[] absorbance = file.absorbances[scan + r];
				for (int c = 0; c < at.Length; c++)
				{
					int j = Array.BinarySearch(file.wavelengths, at[c]);
					if (j >= 0)
					{
						result[r, c] = absorbance[j];
						continue;
					}
					j = Math.Min(~j, file.wavelengths.Length - 1);
					float fraction = (at[c] - file.wavelengths[j - 1]) / (file.wavelengths[j] - file.wavelengths[j - 1]);
					result[r, c] = absorbance[j - 1] + fraction * (absorbance[j] - absorbance[j - 1]);
				}
			}
			return result;
		}

		/// <summary>For each scan, the mean absorbance of the file's wavelengths within the filter's range.</summary>
		private static float[,] filterIntensity(DataFile file, string name)
		{
			int filter = Array.IndexOf(file.filters, name);
			if (filter < 0)
				throw fail("No filter " + name);
			float[] range = file.filterRanges[filter];
			float[] intensity = new float[file.times.Length];
			for (int scan = 0; scan < intensity.Length; scan++)
			{
				float sum = 0;
				int count = 0;
				for (int w = 0; w < file.wavelengths.Length; w++)
				{
					if (file.wavelengths[w] >= range[0] && file.wavelengths[w] <= range[1])
					{
						sum += file.absorbances[scan][w];
						count++;
					}
				}
				intensity[scan] = sum / count;
			}
			return row(intensity);
		}

		private static void extra(DataFile file, float time)
		{
			Console.Out.WriteLine("LANVAREX_Extra at " + time.ToString(CultureInfo.InvariantCulture) + ": "
				+ string.Join(" ", file.absorbances[nearest(file, time)].Select(a => a.ToString(CultureInfo.InvariantCulture))));
		}
	}
}
