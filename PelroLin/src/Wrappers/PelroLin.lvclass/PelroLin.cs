/*
 * Wraps a LabVIEW class as a .NET type, built either from the class file named after the executing
 * assembly or from a handle the runtime returns.
 */
using NationalInstruments.LabVIEW.Interop;
using System;
using System.Reflection;

namespace PelroLin
{
    public class PelroLin : LVClassRoot
    {
		static string LVClassPath = GetLVClassPath("PelroLin");
		static string LVClassQualifiedName = GetLVClassQualifiedName("PelroLin");
		/// <summary>
		/// The class file name is appended after the assembly file's own path, which includes the
		/// file name, not just its directory.
		/// </summary>
		static string GetLVClassPath(string qualifiedClassName) =>
		    Assembly.GetExecutingAssembly().Location + "\\" + (qualifiedClassName + ".lvclass");
		static string GetLVClassQualifiedName(string qualifiedClassName) =>
		    qualifiedClassName + ".lvclass";
		public PelroLin() : base(LVClassPath, LVClassQualifiedName, LvClient.LVClient)
		{
		}
		public PelroLin(IntPtr unownedLVRefNum, IntPtr returnArg) : base(unownedLVRefNum, returnArg)
		{
		}
	}
}
