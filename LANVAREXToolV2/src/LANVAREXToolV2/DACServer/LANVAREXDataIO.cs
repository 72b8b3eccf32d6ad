/*
 * Exposes a LANVAREXDataReader to the remote client through set commands only: open and extra time
 * take args[0], and close takes no argument. The get and multiple-get events always answer with an
 * empty array and SUCCESS. Any exception during a set, from parsing or from the reader, is printed
 * and turned into SET_FAILED. The client therefore learns of a failure only through getErrorCode.
 */
using System;
using System.Globalization;
using RemoteConnection;
using JalneLin.Remote;
using PelroLin;


namespace JalneLin.Remote
{
    /// <summary>Subclass of AbstractObjectEventHandler implementing LANVAREXData specific methods.</summary>
	public class LANVAREXDataIO : AbstractObjectEventHandler
	{
        /// <summary>
        /// One reader per handler instance. Open, close and extra time all act on this same object,
        /// so later commands use the file that the last open loaded.
        /// </summary>
        private VUVDACServer.LANVAREXDataReader lanvarexAccess = new VUVDACServer.LANVAREXDataReader();

		// public event methods
		protected const byte SET_OPEN_FILE = 101;
		protected const byte SET_CLOSE_FILE = 102;
		protected const byte SET_EXTRA_TIME = 103;

		// result flag for a set call that failed
		protected const byte SET_FAILED = 1;

		private byte _errorCode;

		public LANVAREXDataIO()
		{
		}

		protected void setOpenReader(System.String file)
		{
			lanvarexAccess.open(file);
		}

		protected void setCloseReader()
		{
			lanvarexAccess.close();
		}

		protected void setExtraTime(float time)
		{
			lanvarexAccess.setExtraTime(time);
		}

		public override byte[] onGetEvent(byte command, System.String[] args)
		{
			_errorCode = AbstractObjectEventHandler.SUCCESS;
			return new byte[0];
		}

		public override void  onSetEvent(byte command, System.String[] args)
		{
			_errorCode = AbstractObjectEventHandler.SUCCESS;
			try 
			{
				// Unknown commands fall through and leave SUCCESS.
				switch (command) 
				{
					case SET_OPEN_FILE:
						setOpenReader(args[0]);
						break;
					case SET_CLOSE_FILE:
						setCloseReader();
						break;
					case SET_EXTRA_TIME:
						// InvariantCulture makes text such as 12.5 parse the same under any
						// locale. A missing args[0] throws, and the catch below turns that into
						// SET_FAILED.
						setExtraTime(System.Single.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture));
						break;
				}
			} 
			catch (System.Exception e)
			{
				SystemOut.printException(e);
				_errorCode = SET_FAILED;
			}
		}
		
		public override byte[][] onMulitpleGetEvent(byte command, System.String[] args)
		{
			_errorCode = AbstractObjectEventHandler.SUCCESS;
			return new byte[0][];
		}

		public override byte getErrorCode()
		{
			return _errorCode;
		}
	}
}
