/*
 * Connects to a TCP server on localhost, opens the data file with SET 101, sends SET 103 for each
 * further argument, reads the GET 0 payload, then closes with SET 102, printing each returned
 * error code. Requests and replies share one stream and are read strictly in order, so every reply
 * must be fully consumed before the next one.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace HostExample
{
	/// <summary>The host's part: drives a running LANVAREXDataServer through one LANVAREX file.</summary>
	public static class Program
	{
		private const byte GET = 0;
		private const byte SET = 1;

		public static void Main(System.String[] args)
		{
			// The port and the data file are required; time arguments are optional.
			if (args.Length < 2)
			{
				Console.WriteLine("Usage: <port> <data file> <time>...");
				return;
			}
			using (TcpClient client = new TcpClient("localhost", System.Int32.Parse(args[0])))
			{
				NetworkStream stream = client.GetStream();
				BinaryReader reader = new BinaryReader(stream);
				request(stream, SET, 101, Path.GetFullPath(args[1]));
				Console.WriteLine("SET 101 (open " + args[1] + "): error code " + reader.ReadByte());
				for (int i = 2; i < args.Length; i++)
				{
					request(stream, SET, 103, args[i]);
					Console.WriteLine("SET 103 (time " + args[i] + "): error code " + reader.ReadByte());
				}
				request(stream, GET, 0);
				byte error = reader.ReadByte();
				// After its error byte, the GET 0 reply carries an Int32 length and then that many
				// bytes.
				byte[] data = reader.ReadBytes(reader.ReadInt32());
				Console.WriteLine("GET 0: error code " + error + ", " + data.Length + " bytes");
				request(stream, SET, 102);
				Console.WriteLine("SET 102 (close): error code " + reader.ReadByte());
			}
		}

		private static void request(Stream stream, byte kind, byte command, params System.String[] args)
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(body);
			writer.Write(kind);
			writer.Write(command);
			// The body is the kind byte, the command byte, an Int32 argument count, then each
			// argument as an Int32 byte length followed by its UTF-8 bytes. For example, SET 102
			// with no arguments gives the 6-byte body 01 66 00 00 00 00.
			writer.Write(args.Length);
			foreach (System.String arg in args)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(arg);
				writer.Write(bytes.Length);
				writer.Write(bytes);
			}
			byte[] message = body.ToArray();
			// Each message is prefixed with its 4-byte body length so the server knows how much to
			// read.
			stream.Write(BitConverter.GetBytes(message.Length), 0, 4);
			stream.Write(message, 0, message.Length);
		}
	}
}
