/*
 * Exception type carrying only an optional message for its catchers.
 */
using System;

public class ThreadInitializationException : Exception
{
	public ThreadInitializationException()
	{
	}

	public ThreadInitializationException(string message) : base(message)
	{
	}
}
