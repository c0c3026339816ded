/*
 * Exception type with default and message constructors and no state.
 */
using System;

public class SuspendException : Exception
{
	public SuspendException()
	{
	}

	public SuspendException(string message) : base(message)
	{
	}
}
