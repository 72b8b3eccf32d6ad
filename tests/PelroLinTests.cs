/*
 * Runs the generated LANVAREX wrappers and LANVAREXDataReader against the file named by
 * ServerTests.Sample, checking the numbers each importer call gives and that a closed handle or a
 * missing file throws VIAssemblyException.
 */
using System;
using System.IO;
using NationalInstruments.LabVIEW.Interop;
using PelroLin;
using VUVDACServer;
using Xunit;

namespace Tests
{
	public class PelroLinTests
	{
		private static void assertRow(float[] expected, float[,] actual, int row)
		{
			Assert.Equal(expected.Length, actual.GetLength(1));
			for (int i = 0; i < expected.Length; i++)
				Assert.Equal(expected[i], actual[row, i], 4);
		}

		[Fact]
		public void readsTheSampleThroughEachCall()
		{
			LANVAREX.Open_File(ServerTests.Sample, out PelroLin.PelroLin file);

			LANVAREX.Get_Number_Of_Scans(file, out int scans);
			Assert.Equal(4, scans);
			LANVAREX.Get_Number_Of_Filter_Times(file, out int filterTimes);
			Assert.Equal(4, filterTimes);
			LANVAREX.Get_Times_2D(file, out float[,] times);
			assertRow(new[] { 0.5f, 1f, 1.5f, 2f }, times, 0);
			LANVAREX.Get_Wavelengths_2D(file, 2.5f, out float[,] wavelengths);
			assertRow(new[] { 125f, 127.5f, 130f, 132.5f, 135f, 137.5f, 140f }, wavelengths, 0);

			// Scan 2 with 10 to load gives min(10, 4 − 2) = 2 rows; step 5 from 125 to 140 gives 4
			// columns.
			LANVAREX.Get_ABS_From_Scan_Number_2D(file, 2, 5f, 10, out float[,] byScan);
			Assert.Equal(2, byScan.GetLength(0));
			assertRow(new[] { 0.14f, 0.24f, 0.34f, 0.44f }, byScan, 0);
			assertRow(new[] { 0.16f, 0.26f, 0.36f, 0.46f }, byScan, 1);
			// Time 0.9 snaps to the scan at 1, the nearest time, and only one scan is loaded.
			LANVAREX.Get_ABS_From_Time_2D(file, 0.9f, 2.5f, 1, out float[,] byTime);
			Assert.Equal(1, byTime.GetLength(0));
			assertRow(new[] { 0.12f, 0.17f, 0.22f, 0.27f, 0.32f, 0.37f, 0.42f }, byTime, 0);

			LANVAREX.Get_Filter_Names_Str(file, out string filters);
			Assert.Equal("125-130\t130-140", filters);
			LANVAREX.Get_Filter_Intensity_2D(file, "130-140", out float[,] intensity);
			assertRow(new[] { 0.30f, 0.32f, 0.34f, 0.36f }, intensity, 0);

			LANVAREX.Close_File(file);
			Assert.Throws<VIAssemblyException>(() => LANVAREX.Get_Number_Of_Scans(file, out scans));
			// Open wraps the read failure of a missing file with code 7.
			Assert.Equal(7, Assert.Throws<VIAssemblyException>(() => LANVAREX.Open_File("missing.txt", out file)).Code);
		}

		[Fact]
		public void extraTimeSnapsToTheNearestScan()
		{
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			LANVAREXDataReader reader = new LANVAREXDataReader();
			reader.open(ServerTests.Sample);

			// 0.1 and 2.7 go to the first and last scans at 0.5 and 2; 1.2 is 0.2 from 1 and 0.3
			// from 1.5, so it takes 1, while 1.3 takes 1.5.
			foreach (float time in new[] { 0.1f, 2.7f, 1.2f, 1.3f })
				reader.setExtraTime(time);

			Assert.Equal(new[] { "LANVAREX_Extra at 0.5: 0.1 0.2 0.3 0.4", "LANVAREX_Extra at 2: 0.16 0.26 0.36 0.46",
				"LANVAREX_Extra at 1: 0.12 0.22 0.32 0.42", "LANVAREX_Extra at 1.5: 0.14 0.24 0.34 0.44" },
				output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
			reader.close();
		}
	}
}
