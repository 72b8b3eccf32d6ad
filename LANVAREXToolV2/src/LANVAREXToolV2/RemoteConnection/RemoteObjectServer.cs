using System;
using System.IO;
using System.Text;
using RemoteConnection;

namespace JalneLin.Remote
{
	/// <summary>Serves the requests of one host connection with an AbstractObjectEventHandler until the host closes it.</summary>
	/// <remarks>
	/// Request: int32 length of the rest; byte kind (GET, SET, MULTIPLE_GET); byte command; int32 argument count;
	/// each argument as int32 byte length and its UTF-8 bytes. Reply: byte error code; for GET, int32 length and the bytes;
	/// for MULTIPLE_GET, int32 count and each item as int32 length and its bytes. Int32s are little-endian.
	/// </remarks>
	public class RemoteObjectServer
	{
		public const byte GET = 0;
		public const byte SET = 1;
		public const byte MULTIPLE_GET = 2;

		private AbstractRemoteConnection _connection;
		private AbstractObjectEventHandler _handler;
		private byte[] _buffer;

		public RemoteObjectServer(AbstractRemoteConnection connection, AbstractObjectEventHandler handler, int bufferSize)
		{
			_connection = connection;
			_handler = handler;
			_buffer = new byte[bufferSize];
		}

		public void start()
		{
			byte[] header = new byte[4];
			try
			{
				// The loop ends when the host closes. The finally disconnects on every exit, a
				// handler exception included.
				while (_connection.isOpen() && readFully(header, 4))
				{
					int length = BitConverter.ToInt32(header, 0);
					// A negative length becomes a large uint, so it is refused too and the
					// connection ends.
					if ((uint)length > _buffer.Length)
					{
						SystemOut.println("Request of " + length + " bytes is longer than the buffer of " + _buffer.Length + " bytes");
						break;
					}
					if (!readFully(_buffer, length))
						break;
					byte[] reply = serve();
					_connection.send(reply, 0, reply.Length);
				}
			}
			finally
			{
				_connection.disconnect();
			}
		}

		private bool readFully(byte[] data, int length)
		{
			for (int read = 0; read < length; )
			{
				// A count of 0 is taken as the end of the stream, and a partly read message then
				// counts as a failed read.
				int count = _connection.receive(data, read, length - read);
				if (count == 0)
					return false;
				read += count;
			}
			return true;
		}

		private byte[] serve()
		{
			byte kind = _buffer[0];
			byte command = _buffer[1];
			System.String[] args = new System.String[BitConverter.ToInt32(_buffer, 2)];
			// Arguments start after kind (1 byte), command (1) and count (4). One argument "ab"
			// gives kind, command, 1,0,0,0, 2,0,0,0, 'a','b', so the request length is 12.
			int position = 6;
			for (int i = 0; i < args.Length; i++)
			{
				int length = BitConverter.ToInt32(_buffer, position);
				args[i] = Encoding.UTF8.GetString(_buffer, position + 4, length);
				position += 4 + length;
			}

			MemoryStream reply = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(reply);
			switch (kind)
			{
				case GET:
					byte[] data = _handler.onGetEvent(command, args);
					// The error code is read after the handler call, because the call sets it.
					writer.Write(_handler.getErrorCode());
					writer.Write(data.Length);
					writer.Write(data);
					break;

				case SET:
					_handler.onSetEvent(command, args);
					writer.Write(_handler.getErrorCode());
					break;

				case MULTIPLE_GET:
					byte[][] items = _handler.onMulitpleGetEvent(command, args);
					writer.Write(_handler.getErrorCode());
					writer.Write(items.Length);
					foreach (byte[] item in items)
					{
						writer.Write(item.Length);
						writer.Write(item);
					}
					break;

				default:
					// Thrown out of start, which then disconnects.
					throw new InvalidDataException("Unknown request kind " + kind);
			}
			return reply.ToArray();
		}
	}
}
