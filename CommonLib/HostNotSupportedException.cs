/*
 * Exception type carrying only an optional message, with no other fields.
 */
using System;

public class HostNotSupportedException : Exception
{
	public HostNotSupportedException()
	{
	}

	public HostNotSupportedException(string message) : base(message)
	{
	}
}
