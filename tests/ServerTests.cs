/*
 * Runs LANVAREXDataServer.Main on its own thread and talks to it over a loopback TCP connection,
 * checking the reply bytes and the printed text. The constructor swaps Console output and error
 * for StringWriters so each test can search what the server wrote; since Console is process-wide,
 * parallel test runs are turned off. startServer picks a port and connects, then request frames
 * each message and returns a reader for the reply, whose first byte the tests compare with 0 or 1.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RemoteConnection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>LANVAREXDataServer.Main as its host starts it, driven over a socket.</summary>
	public class ServerTests
	{
		internal static readonly string Sample = Path.Combine(AppContext.BaseDirectory, "sample.txt");
		private readonly StringWriter _out = new StringWriter();
		private readonly StringWriter _error = new StringWriter();

		public ServerTests()
		{
			Console.SetOut(_out);
			Console.SetError(_error);
		}

		/// <summary>
		/// Binding a listener to port 0 lets the OS pick a free port, which is released again so
		/// the server can bind it; connecting is retried every 100 ms while tries is below 50,
		/// after which the SocketException escapes.
		/// </summary>
		private static Thread startServer(int bufferSize, out TcpClient host)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Thread server = new Thread(() => LANVAREXDataServer.Main(new[] { port.ToString(), bufferSize.ToString() }));
			server.Start();
			for (int tries = 0; ; tries++)
			{
				try
				{
					host = new TcpClient("localhost", port) { ReceiveTimeout = 5000 };
					return server;
				}
				catch (SocketException) when (tries < 50)
				{
					Thread.Sleep(100);
				}
			}
		}

		/// <summary>
		/// Sends a 4-byte length prefix, then the body: kind byte, command byte, argument count,
		/// and each argument as its UTF-8 byte count followed by those bytes; BinaryWriter writes
		/// the integers little-endian.
		/// </summary>
		private static BinaryReader request(TcpClient host, byte kind, byte command, params string[] args)
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(body);
			writer.Write(kind);
			writer.Write(command);
			writer.Write(args.Length);
			foreach (string arg in args)
			{
				writer.Write(Encoding.UTF8.GetByteCount(arg));
				writer.Write(Encoding.UTF8.GetBytes(arg));
			}
			BinaryWriter stream = new BinaryWriter(host.GetStream());
			stream.Write((int)body.Length);
			stream.Write(body.ToArray());
			return new BinaryReader(host.GetStream());
		}

		[Fact]
		public void servesOpenExtraTimeGetsAndClose()
		{
			Thread server = startServer(65536, out TcpClient host);

			Assert.Equal(0, request(host, 1, 101, Sample).ReadByte());
			Assert.Equal(0, request(host, 1, 103, "1.2").ReadByte());
			Assert.Contains("LANVAREX_Extra at 1: 0.12 0.22 0.32 0.42", _out.ToString());

			BinaryReader get = request(host, 0, 0);
			Assert.Equal(0, get.ReadByte());
			Assert.Equal(0, get.ReadInt32());
			BinaryReader multipleGet = request(host, 2, 0);
			Assert.Equal(0, multipleGet.ReadByte());
			Assert.Equal(0, multipleGet.ReadInt32());
			Assert.Equal(0, request(host, 1, 102).ReadByte());

			host.Close();
			// The server thread is expected to end within 5 seconds once the client closes.
			Assert.True(server.Join(5000));
			Assert.Equal("", _error.ToString());
		}

		[Fact]
		public void printsErrorsAndGoesOnUntilARequestIsLongerThanTheBuffer()
		{
			LANVAREXDataServer.Main(new string[0]);
			Assert.Contains("Usage: <port number> <max buffer size>", _out.ToString());

			Thread server = startServer(64, out TcpClient host);
			Assert.Equal(1, request(host, 1, 103, "1.0").ReadByte());
			Assert.Contains("Error Sending Scan Time", _error.ToString());
			Assert.Equal(1, request(host, 1, 101, "missing.txt").ReadByte());
			Assert.Contains("Error Opening File", _error.ToString());
			Assert.Equal(0, request(host, 1, 102).ReadByte());

			// Only a length prefix of 65 is sent, one byte more than the 64-byte buffer.
			new BinaryWriter(host.GetStream()).Write(65);
			// A read of zero bytes means the server closed the connection.
			Assert.Equal(0, host.GetStream().Read(new byte[1], 0, 1));
			Assert.True(server.Join(5000));
			Assert.Contains("Request of 65 bytes is longer than the buffer of 64 bytes", _out.ToString());
		}
	}
}
