/*
 * Wraps the PelroLin calls for one data file. open loads a file handle and a row of times,
 * setExtraTime snaps a requested time to the nearest stored one and passes it on, and close
 * releases the handle. Every library or indexing failure is rethrown as an IOException, with the
 * original exception as its inner exception. setExtraTime needs _rawTimes from a successful open,
 * and the times must be in ascending order, as Array.BinarySearch requires.
 */
using System;
using PelroLin;

namespace VUVDACServer
{
	public class LANVAREXDataReader
	{
		/// <summary>  
		/// <code>PelroLin.LANVAREX</code> DAC access class.
		/// </summary>
		private PelroLin.PelroLin _dataAccess;

		/// <summary>  
		/// <code>float[]</code> MS times array.
		/// </summary>
		private float[] _rawTimes;

		public LANVAREXDataReader() { }

		public void open(System.String file)
		{
			try
			{
				PelroLin.LANVAREX.Open_File(file, out _dataAccess);
				float[,] times;
				PelroLin.LANVAREX.Get_Times_2D(_dataAccess, out times);
				// Only row 0 of the two-dimensional result is kept, one value per column.
				_rawTimes = new float[times.GetLength(1)];
				for (int i = 0; i < _rawTimes.Length; i++)
				{
					_rawTimes[i] = times[0, i];
				}
			}
			catch (Exception e)
			{
				throw new System.IO.IOException("Error Opening File", e);
			}
		}

		public void close()
		{
            if (null != _dataAccess)
            {
                // The handle is cleared in finally, so a failed close leaves no handle for a
                // second close to retry. If Close_File throws, the exception leaves before
                // _rawTimes is cleared.
                try
                {
                    PelroLin.LANVAREX.Close_File(_dataAccess);
                }
                catch (Exception e)
                {
                    throw new System.IO.IOException("Error Closing File", e);
                }
                finally
                {
                    _dataAccess = null;
                }
            }

            if (null != _rawTimes)
            {
                _rawTimes = null;
            }
		}

		public void setExtraTime(float time)
		{
			try
			{
				// BinarySearch returns the index on an exact match, and otherwise the bitwise
				// complement of the insertion point.
				int searchIndex = System.Array.BinarySearch(_rawTimes, time);
				
				if (searchIndex < 0)
				{
					searchIndex = ~ searchIndex;
					
					// An insertion point of 0 keeps the first time, one past the end takes the
					// last, and otherwise the nearer neighbour wins, with ties going to the later
					// time. Example: for times 1.0, 2.0 and 3.0, a request of 2.4 gives insertion
					// point 2 and differences 0.4 and 0.6, so 2.0 is sent. A request of 2.5 ties,
					// so 3.0 is sent.
					if (searchIndex != 0)
					{
						if (searchIndex == _rawTimes.Length)
						{
							searchIndex--;
						}
						else
						{
							float firstDiff = time - _rawTimes[searchIndex - 1];
							float secondDiff = _rawTimes[searchIndex] - time;
							if (firstDiff < secondDiff)
							{
								searchIndex--;
							}
						}
					}
				}
				
				PelroLin.LANVAREX.LANVAREX_Extra(_dataAccess, _rawTimes[searchIndex]);
			}
			catch (System.Exception e)
			{
				throw new System.IO.IOException("Error Sending Scan Time", e);
			}
		}
	}
}
