/*
 * Exception type whose only data is Exception's optional message.
 */
using System;

public class TimerException : Exception
{
	public TimerException()
	{
	}

	public TimerException(string message) : base(message)
	{
	}
}
