/*
 * Accepts one TCP connection on the loopback address at the given port and then stops listening,
 * so another host needs another connect call. Send and receive go straight to the socket, and a
 * receive of zero bytes clears the open flag so that isOpen turns false.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace JalneLin.Remote
{
	/// <summary>AbstractRemoteConnection over TCP: serves one host connection on the loopback address.</summary>
	public class SocketRemoteConnection : AbstractRemoteConnection
	{
		private Socket _socket;
		private bool _open;

		public override void connect(int portNumber)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, portNumber);
			listener.Start();
			try
			{
				_socket = listener.AcceptSocket();
				_open = true;
			}
			finally
			{
				// Runs in finally, so the port is freed even when AcceptSocket throws.
				listener.Stop();
			}
		}

		public override void disconnect()
		{
			_open = false;
			if (_socket != null)
				_socket.Close();
		}

		public override int send(byte[] data, int offset, int length)
		{
			return _socket.Send(data, offset, length, SocketFlags.None);
		}

		public override int receive(byte[] data, int offset, int length)
		{
			int count = _socket.Receive(data, offset, length, SocketFlags.None);
			if (count == 0)
				_open = false;
			return count;
		}

		public override bool isOpen()
		{
			return _open;
		}
	}
}
