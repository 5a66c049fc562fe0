// Stand-in for the Unbiased Time plugin: the device's clock, DateTime.Now.
using System;

public class UnbiasedTime
{
	public static UnbiasedTime Instance { get; } = new UnbiasedTime();

	UnbiasedTime()
	{
	}

	public DateTime Now()
	{
		return DateTime.Now;
	}
}
