/*
 * Entry point that, given a port number and a buffer size, connects a SocketRemoteConnection on
 * that port. It then starts a RemoteObjectServer that routes client commands to a LANVAREXDataIO
 * handler. With exactly one argument, Main passes the argument check but does nothing further.
 */
using System;
using System.Globalization;
using JalneLin.Remote;
using RemoteConnection;
using PelroLin;


namespace RemoteConnection
{
	public class LANVAREXDataServer
	{
		public static void  Main(System.String[] args)
		{
			
			if (args.Length < 1 || args.Length > 2)
			{
				SystemOut.println("Usage: <port number> <max buffer size> | <filePath>");
				return ;
			}
			
			if (args.Length == 2)
			{
				try
				{
					// Both numbers parse with InvariantCulture. Any exception from parsing,
					// connecting or the server is printed, and Main then ends.
					int portNumber = System.Int32.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture);
					int bufferSize = System.Int32.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture);
					
					JalneLin.Remote.SocketRemoteConnection connection = new JalneLin.Remote.SocketRemoteConnection();
					connection.connect(portNumber);
					
					JalneLin.Remote.AbstractObjectEventHandler handler = new JalneLin.Remote.LANVAREXDataIO();
					JalneLin.Remote.RemoteObjectServer server = new JalneLin.Remote.RemoteObjectServer(connection, handler, bufferSize);
					server.start();
				}
				catch (System.Exception e)
				{
					SystemOut.printException(e);
				}
			}
		}
	}
}
