/*
 * Exception type with no members beyond its two pass-through constructors.
 */
using System;

public class ResponseCreationException : Exception
{
	public ResponseCreationException()
	{
	}

	public ResponseCreationException(string message) : base(message)
	{
	}
}
