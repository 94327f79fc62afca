/*
 * Records the local time each item is created, exposed read-only as TimeStamp.
 */
using System;

internal class TimeStampedItem: DataRecord
{
	private DateTime timeStamp;

	
	public TimeStampedItem()
	{
		this.timeStamp = DateTime.Now;
	}
	
	
	public DateTime TimeStamp
	{
		get
		{
			return this.timeStamp;
		}
	}
}
