// Stand-in for the LabVIEW Run-Time Engine: not National Instruments' code. The types the wrappers
// hand to and get back from a VI call.
using System;

namespace NationalInstruments.LabVIEW.Interop
{
	/// <summary>A LabVIEW class object, named by its refnum.</summary>
	public class LVClassRoot
	{
		internal readonly IntPtr refNum;

		public LVClassRoot(string classPath, string qualifiedName, IntPtr lvClient)
		{
		}

		public LVClassRoot(IntPtr unownedLVRefNum, IntPtr returnArg)
		{
			refNum = unownedLVRefNum;
		}
	}

	public struct ErrorCluster
	{
		public bool Status;
		public int Code;
		public string Source;
	}

	public class VIAssemblyException : Exception
	{
		public int Code { get; }

		public VIAssemblyException(string message) : base(message)
		{
		}

		public VIAssemblyException(int code, string source, string viPath, string viName)
			: base("Error " + code + " occurred at " + source + " in " + viName)
		{
			Code = code;
			Source = source;
		}
	}

	public class Exceptionstrings
	{
		public static string FailedinCopyDefForLVDLL
		{
			get { return "The LabVIEW Run-Time Engine could not run the VI"; }
		}
	}
}
