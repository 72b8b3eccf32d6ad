namespace JalneLin.Remote
{
    /// <summary>Abstract base class for network connections, acts as the base for all extending classes.</summary>
    public abstract class AbstractRemoteConnection
    {
        public abstract void connect(int portNumber);
        public abstract void disconnect();
        /// <summary>
        /// send and receive work on the slice of data that starts at offset and is length bytes
        /// long.
        /// </summary>
        public abstract int send(byte[] data, int offset, int length);
        public abstract int receive(byte[] data, int offset, int length);
        public abstract bool isOpen();
    }
}
