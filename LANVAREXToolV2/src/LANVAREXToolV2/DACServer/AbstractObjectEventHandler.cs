using System;

namespace JalneLin.Remote
{

    /// <summary>Abstract base class for all subclasses that act as the connection between the client and server.</summary>
	public abstract class AbstractObjectEventHandler
	{
        /// <summary>
        /// Status codes read through getErrorCode. SUCCESS is 0, and subclasses add their own, such
        /// as NULL_ERR_CODE.
        /// </summary>
        protected const byte SUCCESS = 0;
        protected const byte DISPOSE_CONNECTION_FAILED = 1;

        public abstract byte[] onGetEvent(byte command, System.String[] args);
        public abstract void onSetEvent(byte command, System.String[] args);
        public abstract byte[][] onMulitpleGetEvent(byte command, System.String[] args);
        public abstract byte getErrorCode();
    }
}
