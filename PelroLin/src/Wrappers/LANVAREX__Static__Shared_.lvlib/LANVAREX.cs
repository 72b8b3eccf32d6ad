/*
 * Exposes LabVIEW-built routines to .NET as static methods, each of which runs one numbered entry
 * point against a PelroLin object handle. Every method follows the same sequence: allocate an
 * unmanaged EntryPointDSRec block, reserve that entry point's data space in it, write inputs into
 * numbered slots, call the entry point, read the error cluster and outputs back from fixed slots,
 * release the data space, free the block, and only then raise any error the routine reported.
 * Open_File produces the PelroLin that every other method takes as its first input.
 */
using NationalInstruments.LabVIEW.Interop;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PelroLin
{
    /// <summary>
    /// Holds no state of its own; each call works through the shared LvClient.LVClient and
    /// LVRuntime, and each call allocates its own parameter block, so calls share the runtime but
    /// not their data space.
    /// </summary>
    public sealed class LANVAREX
    {
		/// <summary>
		/// Runs entry point 0 with the chromatogram path as its only input and returns the PelroLin
		/// handle read back from the routine's output slot.
		/// </summary>
		public static void
		Open_File(
			// inputs
			[MarshalAs(UnmanagedType.LPStr)]string chromatogram_Path,
			// outputs
			out PelroLin pelroLin
		)
		{
			int
				retVal = 0;
			// The block is sized to EntryPointDSRec and lives outside the managed heap, so the
			// garbage collector never frees it; FreeHGlobal below returns it once every output has
			// been read.
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			// The entry-point number (0 here) is repeated in the CallVIFromDllFunc and
			// ReleaseEntryPointDataSpaceFunc calls below; change all three together when editing a
			// method.
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(0, LvClient.LVClient, parameterData);
			// A nonzero result from reserving goes to throwMissingDependencyException, not to the
			// VIAssemblyException paths used for the later steps.
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			// The path goes into slot 0; methods that take a PelroLin put the handle in slot 0
			// instead and number their extra inputs from 2 (0 + 2, 1 + 2, 2 + 2 give slots 2, 3,
			// 4).
			DataMarshal.MarshalInputString(parameterData, chromatogram_Path, 0);
			retVal = LVRuntime.CallVIFromDllFunc(0, LvClient.LVClient, parameterData);
			// A nonzero return means the routine itself could not be run; it throws at once with
			// the generic FailedinCopyDefForLVDLL message, before the error cluster or any output
			// is read.
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			// Every method in this class reads the error cluster from slot 9 + 10 and its single
			// output from slot 5 + 9; both reads take place while parameterData is still
			// allocated.
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			// The object read back is cast to PelroLin, so a returned object of a different class
			// would make the cast throw InvalidCastException.
			pelroLin = (PelroLin)DataMarshal.MarshalOutputLVClass(parameterData, typeof(PelroLin), 5 + 9, LvClient.LVClient);
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			// The release comes before FreeHGlobal, so the runtime's data space is given up before
			// the memory that holds it is returned.
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(0, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			// The error reported by the routine is raised only after cleanup, so a routine that
			// reports an error has still released its data space; the exception carries the
			// cluster's code and source together with the routine's path and name.
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Open_File.vi", "Open_File");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 1 with the handle in slot 0 and reads nothing back except the error
		/// cluster, so a failure shows up only as an exception.
		/// </summary>
		public static void
		Close_File(
			// inputs
			PelroLin pelroLin
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(1, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			// The handle goes into slot 0, the same position that every method taking a PelroLin
			// uses.
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			retVal = LVRuntime.CallVIFromDllFunc(1, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(1, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Close_File.vi", "Close_File");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 2 and returns the filter names as one string, read from slot 5 + 9, the
		/// same slot from which Open_File reads its handle.
		/// </summary>
		public static void
		Get_Filter_Names_Str(
			// inputs
			PelroLin pelroLin,
			// outputs
			out string filter_Names
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(2, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			retVal = LVRuntime.CallVIFromDllFunc(2, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			// The result is a managed string, so it stays usable after parameterData is freed
			// below.
			filter_Names = DataMarshal.MarshalOutputString(parameterData, 5 + 9);
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(2, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Filter_Names_Str.vi", "Get_Filter_Names_Str");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 4 with three inputs after the handle: the scan number in slot 2, the
		/// step size in slot 3 and the count to load in slot 4; it returns a two-dimensional array
		/// of Single values.
		/// </summary>
		public static void
		Get_ABS_From_Scan_Number_2D(
			// inputs
			PelroLin pelroLin,
			UInt32 scan_Number,
			Single step_Size_nm,
			UInt32 scans_To_Load__32,
			// outputs
			out Single[,] absorption_Spectrum_2D
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(4, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			// The writers are typed: the UInt32 values use MarshalInputUInt32 and the Single uses
			// MarshalInputSgl, and each must match the slot it fills.
			DataMarshal.MarshalInputUInt32(parameterData, scan_Number, 0 + 2);
			DataMarshal.MarshalInputSgl(parameterData, step_Size_nm, 1 + 2);
			DataMarshal.MarshalInputUInt32(parameterData, scans_To_Load__32, 2 + 2);
			retVal = LVRuntime.CallVIFromDllFunc(4, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			// An array output is read in two steps: GetDataPointerForArrayOut locates the array
			// for slot 5 + 9 inside parameterData, then MarshalOutArrayOfSingle builds a Single[,]
			// from it. Because the pointer comes from the block, this must happen before the
			// release and free steps.
			IntPtr pointerFor1 = DataMarshal.GetDataPointerForArrayOut(parameterData, typeof(Single[,]), 5 + 9);
			absorption_Spectrum_2D = (Single[,])ArrayMarshalMethods.MarshalOutArrayOfSingle(pointerFor1, typeof(Single[,]));
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(4, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_ABS_From_Scan_Number_2D.vi", "Get_ABS_From_Scan_Number_2D");
				throw (except);
			}
		}
		/// <summary>
		/// Has the same slot layout as Get_ABS_From_Scan_Number_2D but uses entry point 6, and slot
		/// 2 carries a Single time instead of a UInt32 scan number, so it is written with
		/// MarshalInputSgl.
		/// </summary>
		public static void
		Get_ABS_From_Time_2D(
			// inputs
			PelroLin pelroLin,
			Single time,
			Single step_Size_nm,
			UInt32 scans_To_Load__32,
			// outputs
			out Single[,] absorption_Spectrum_2D
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(6, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			DataMarshal.MarshalInputSgl(parameterData, time, 0 + 2);
			DataMarshal.MarshalInputSgl(parameterData, step_Size_nm, 1 + 2);
			DataMarshal.MarshalInputUInt32(parameterData, scans_To_Load__32, 2 + 2);
			retVal = LVRuntime.CallVIFromDllFunc(6, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			IntPtr pointerFor2 = DataMarshal.GetDataPointerForArrayOut(parameterData, typeof(Single[,]), 5 + 9);
			absorption_Spectrum_2D = (Single[,])ArrayMarshalMethods.MarshalOutArrayOfSingle(pointerFor2, typeof(Single[,]));
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(6, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_ABS_From_Time_2D.vi", "Get_ABS_From_Time_2D");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 8 with the handle and a filter name string in slot 2, and returns the
		/// result as a Single[,] through the same two-step array read.
		/// </summary>
		public static void
		Get_Filter_Intensity_2D(
			// inputs
			PelroLin pelroLin,
			[MarshalAs(UnmanagedType.LPStr)]string filter_Name,
			// outputs
			out Single[,] filter_Intensity_2D
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(8, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			// The filter name is written with the same string writer that Open_File uses for its
			// path, only at slot 2 instead of slot 0.
			DataMarshal.MarshalInputString(parameterData, filter_Name, 0 + 2);
			retVal = LVRuntime.CallVIFromDllFunc(8, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			IntPtr pointerFor3 = DataMarshal.GetDataPointerForArrayOut(parameterData, typeof(Single[,]), 5 + 9);
			filter_Intensity_2D = (Single[,])ArrayMarshalMethods.MarshalOutArrayOfSingle(pointerFor3, typeof(Single[,]));
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(8, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Filter_Intensity_2D.vi", "Get_Filter_Intensity_2D");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 9 and reads one Int32 from slot 5 + 9. The value is signed, whereas the
		/// absorption methods take their scan inputs as UInt32, so a caller who passes it on must
		/// convert it.
		/// </summary>
		public static void
		Get_Number_Of_Scans(
			// inputs
			PelroLin pelroLin,
			// outputs
			out Int32 number_Of_Scans
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(9, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			retVal = LVRuntime.CallVIFromDllFunc(9, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			number_Of_Scans = DataMarshal.MarshalOutputInt32(parameterData, 5 + 9);
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(9, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Number_Of_Scans.vi", "Get_Number_Of_Scans");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 11 with only the handle and returns a Single[,] through the two-step
		/// array read used by the other 2D methods.
		/// </summary>
		public static void
		Get_Times_2D(
			// inputs
			PelroLin pelroLin,
			// outputs
			out Single[,] times_2D
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(11, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			retVal = LVRuntime.CallVIFromDllFunc(11, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			IntPtr pointerFor4 = DataMarshal.GetDataPointerForArrayOut(parameterData, typeof(Single[,]), 5 + 9);
			times_2D = (Single[,])ArrayMarshalMethods.MarshalOutArrayOfSingle(pointerFor4, typeof(Single[,]));
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(11, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Times_2D.vi", "Get_Times_2D");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 13 with the step size as its only extra input. Here the step size sits
		/// in slot 2, not in slot 3 where both absorption methods put it.
		/// </summary>
		public static void
		Get_Wavelengths_2D(
			// inputs
			PelroLin pelroLin,
			Single step_Size_nm,
			// outputs
			out Single[,] wavelength_2D
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(13, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			DataMarshal.MarshalInputSgl(parameterData, step_Size_nm, 0 + 2);
			retVal = LVRuntime.CallVIFromDllFunc(13, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			IntPtr pointerFor5 = DataMarshal.GetDataPointerForArrayOut(parameterData, typeof(Single[,]), 5 + 9);
			wavelength_2D = (Single[,])ArrayMarshalMethods.MarshalOutArrayOfSingle(pointerFor5, typeof(Single[,]));
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(13, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Wavelengths_2D.vi", "Get_Wavelengths_2D");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 14. Like Get_Number_Of_Scans, it takes only the handle and reads a
		/// single Int32 from slot 5 + 9.
		/// </summary>
		public static void
		Get_Number_Of_Filter_Times(
			// inputs
			PelroLin pelroLin,
			// outputs
			out Int32 number_Of_Filter_Times
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(14, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			retVal = LVRuntime.CallVIFromDllFunc(14, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			number_Of_Filter_Times = DataMarshal.MarshalOutputInt32(parameterData, 5 + 9);
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(14, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\Wrappers\\Get_Number_Of_Filter_Times.vi", "Get_Number_Of_Filter_Times");
				throw (except);
			}
		}
		/// <summary>
		/// Runs entry point 15 with the handle and a Single time in slot 2. It reads no output
		/// besides the error cluster, so a caller sees only success or an exception.
		/// </summary>
		public static void
		LANVAREX_Extra(
			// inputs
			PelroLin pelroLin,
			Single time
		)
		{
			int
				retVal = 0;
			IntPtr
				parameterData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			retVal = LVRuntime.ReserveEntryPointDataSpaceFunc(15, LvClient.LVClient, parameterData);
			if (retVal != 0) LvClient.LVRuntimeInst.throwMissingDependencyException();
			ErrorCluster
				errStatus;
			List<Int32>
				dotNetCookies = new List<Int32>();
			VIAssemblyException
				except;
			DataMarshal.MarshalInputLVClass(parameterData, pelroLin, 0, LvClient.LVClient);
			DataMarshal.MarshalInputSgl(parameterData, time, 0 + 2);
			retVal = LVRuntime.CallVIFromDllFunc(15, LvClient.LVClient, parameterData);
			if (retVal != 0)
			{
				except = new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				throw (except);
			}
			errStatus = DataMarshal.MarshalOutputErrorClusterNew(parameterData, 9 + 10);
			DataMarshal.ReleaseDotNetCookies(dotNetCookies);
			retVal = LVRuntime.ReleaseEntryPointDataSpaceFunc(15, LvClient.LVClient, parameterData);
			Marshal.FreeHGlobal(parameterData);
			if (errStatus.Status)
			{
				except = new VIAssemblyException(errStatus.Code, errStatus.Source, "Projects\\Fast Scanner\\JalneLin Plugin #2\\LANVAREX Data Importer OOP\\LANVAREX Tool\\LANVAREX_Extra.vi", "LANVAREX_Extra");
				throw (except);
			}
		}
	}
}
