/*
 * Adds device selection to the mass spec handler. GET_DEVICE_INFO returns the subclass's
 * DeviceInfo as XML text in UTF-8 bytes, and GET_SINGLE_CHANNEL_ARRAY returns doubles.
 * SET_ALTERNATE_DEVICE passes args[0] on as a device id. These codes start at 101, above the base
 * class's codes, and every other command is handed to AbstractMSObjectEventHandler.
 */
using System;
using System.IO;
using System.Xml.Serialization;


namespace JalneLin.Remote
{
	public abstract class AbstractPluginDataIO:AbstractMSObjectEventHandler
	{
		public const byte MULTI_CHANNEL_SOURCE_TYPE = 0;
		public const byte SINGLE_CHANNEL_SOURCE_TYPE = 1;
		public const byte SET_ALTERNATE_DEVICE = 101;
		public const byte GET_DEVICE_INFO = 103;
		public const byte GET_SINGLE_CHANNEL_ARRAY = 102;
		
		protected abstract DeviceInfo getDeviceInfo();
		protected abstract double[] getSingleChannelArray();
		protected abstract void  setSelectedDevice(System.String deviceId);
		
		public override byte[] onGetEvent(byte command, System.String[] args)
		{
			byte[] data = null;
			_errorCode = AbstractMSObjectEventHandler.SUCCESS;
			
			switch (command)
			{
				
				case (GET_DEVICE_INFO):
					DeviceInfo info = getDeviceInfo();
					// A null DeviceInfo is sent as a zero-length payload with SUCCESS, not with
					// NULL_ERR_CODE.
					if (info == null)
					{
						data = EventHandlerUtil.stringToBytes("");
					}
					else
					{
						XmlSerializer serialiser = new XmlSerializer(typeof (DeviceInfo));
						StringWriter stringWriter = new StringWriter();
						serialiser.Serialize(stringWriter, info);
						data = EventHandlerUtil.stringToBytes(stringWriter.ToString());
					}
					break;

				case (GET_SINGLE_CHANNEL_ARRAY):
					data = EventHandlerUtil.doubleArrayToBytes(getSingleChannelArray());
					break;

				default:
					// The base sets its own error code and never returns null, so a NULL_ERR_CODE
					// it reports survives the check below.
					data = base.onGetEvent(command, args);
					break;
			}
			
			if (data == null)
			{
				data = new byte[0];
				_errorCode = AbstractMSObjectEventHandler.NULL_ERR_CODE;
			}
			return data;
		}
		
		public override void onSetEvent(byte command, System.String[] args)
		{
			_errorCode = AbstractMSObjectEventHandler.SUCCESS;
			
			switch (command)
			{
				
				case SET_ALTERNATE_DEVICE: 
					System.String deviceId = args[0];
					setSelectedDevice(deviceId);
					break;
				
				default: 
					base.onSetEvent(command, args);
					break;
			}
		}
	}
}
