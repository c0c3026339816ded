/*
 * Exception type carrying an optional message and no other state.
 */
using System;

public class RequestCreationException : Exception
{
	public RequestCreationException()
	{
	}

	public RequestCreationException(string message) : base(message)
	{
	}
}
