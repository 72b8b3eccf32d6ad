/*
 * Holds shared LabVIEW runtime state for the plugin. A static constructor builds one LVRuntime
 * from the fixed list of VI paths and this assembly's location, then caches its client pointer; it
 * also sets up an exception-string resource manager. Every member is static and the constructor is
 * private, so nothing outside creates instances. The setup runs on first access to any static
 * member.
 */
#pragma warning disable 1591

namespace PelroLin
{
	using System;
	using System.Reflection;
	using System.Resources;
	using NationalInstruments.LabVIEW.Interop;

	internal sealed class LvClient
	{
		private LvClient()
		{
		}

		/// <summary>
		/// Static field initializers run before the static constructor body, so this list is
		/// already filled when it reaches LVRuntime.
		/// </summary>
		internal static String[] EPointNames =
		{
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Open_File.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Close_File.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Filter_Names_Str.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_ABS_From_Scan_Number_1D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_ABS_From_Scan_Number_2D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_ABS_From_Time_1D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_ABS_From_Time_2D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Filter_Intensity_1D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Filter_Intensity_2D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Number_Of_Scans.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Times_1D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Times_2D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Wavelengths_1D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Wavelengths_2D.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Number_Of_Filter_Times.vi",
			"Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\LANVAREX Tool\\LANVAREX_Extra.vi"
		};

		internal static LVRuntime LVRuntimeInst;
		/// <summary>
		/// Copied once from LVRuntimeInst.LVClientPtr, so it keeps that value even if the property
		/// later returns something else.
		/// </summary>
		internal static IntPtr LVClient;

		internal static ResourceManager StringResource;
		static LvClient()
		{
			// Looks up messages in the Exceptionstrings resources of the interop assembly.
			StringResource = new System.Resources.ResourceManager("NationalInstruments.LabVIEW.Interop.Exceptionstrings",
									typeof(NationalInstruments.LabVIEW.Interop.Exceptionstrings).Assembly);
			// The location of the assembly holding LvClient is passed to LVRuntime along with the
			// VI list.
			LVRuntimeInst = new LVRuntime(EPointNames, Assembly.GetAssembly(typeof(LvClient)).Location, "14.0");

			LVClient = LVRuntimeInst.LVClientPtr;
		}
	}
}
