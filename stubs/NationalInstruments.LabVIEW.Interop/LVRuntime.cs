// Stand-in for the LabVIEW Run-Time Engine: not National Instruments' code. It runs the LANVAREX
// data importer VIs (ImporterVIs.cs) in managed code, so that the generated PelroLin wrappers work.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NationalInstruments.LabVIEW.Interop
{
	/// <summary>The block a wrapper allocates for a call: it holds the handle of the call's data space.</summary>
	public struct EntryPointDSRec
	{
		public IntPtr dataSpace;
	}

	/// <summary>The numbered slots of one VI call, and the unmanaged blocks handed out for its array outputs.</summary>
	internal sealed class DataSpace
	{
		internal readonly object[] slots = new object[20];
		internal readonly List<IntPtr> blocks = new List<IntPtr>();
		internal Action<object[]> vi;

		internal static DataSpace of(IntPtr parameterData)
		{
			return (DataSpace)GCHandle.FromIntPtr(Marshal.PtrToStructure<EntryPointDSRec>(parameterData).dataSpace).Target;
		}
	}

	public class LVRuntime
	{
		private readonly string[] _entryPointNames;

		public IntPtr LVClientPtr { get; }

		public LVRuntime(string[] entryPointNames, string assemblyLocation, string version)
		{
			_entryPointNames = entryPointNames;
			LVClientPtr = GCHandle.ToIntPtr(GCHandle.Alloc(this));
		}

		public void throwMissingDependencyException()
		{
			throw new VIAssemblyException("The LabVIEW Run-Time Engine stand-in has no such VI");
		}

		public static int ReserveEntryPointDataSpaceFunc(int index, IntPtr lvClient, IntPtr parameterData)
		{
			string path = ((LVRuntime)GCHandle.FromIntPtr(lvClient).Target)._entryPointNames[index];
			string name = path.Substring(path.LastIndexOf('\\') + 1);
			if (!ImporterVIs.All.TryGetValue(name.Substring(0, name.Length - ".vi".Length), out Action<object[]> vi))
				return 1;
			EntryPointDSRec rec = new EntryPointDSRec { dataSpace = GCHandle.ToIntPtr(GCHandle.Alloc(new DataSpace { vi = vi })) };
			Marshal.StructureToPtr(rec, parameterData, false);
			return 0;
		}

		public static int CallVIFromDllFunc(int index, IntPtr lvClient, IntPtr parameterData)
		{
			DataSpace dataSpace = DataSpace.of(parameterData);
			try
			{
				dataSpace.vi(dataSpace.slots);
			}
			catch (VIAssemblyException e)
			{
				dataSpace.slots[19] = new ErrorCluster { Status = true, Code = e.Code, Source = e.Source };
			}
			return 0;
		}

		public static int ReleaseEntryPointDataSpaceFunc(int index, IntPtr lvClient, IntPtr parameterData)
		{
			GCHandle handle = GCHandle.FromIntPtr(Marshal.PtrToStructure<EntryPointDSRec>(parameterData).dataSpace);
			((DataSpace)handle.Target).blocks.ForEach(Marshal.FreeHGlobal);
			handle.Free();
			return 0;
		}
	}
}
