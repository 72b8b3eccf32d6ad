using System;

namespace RemoteConnection
{
	/// <summary>Console output of the data servers.</summary>
	public static class SystemOut
	{
		public static void println(System.String line)
		{
			Console.Out.WriteLine(line);
		}

		public static void printException(System.Exception e)
		{
			// Exceptions go to standard error, apart from the ordinary output.
			Console.Error.WriteLine(e);
		}
	}
}
