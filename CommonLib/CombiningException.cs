/*
 * Distinct exception type for catch filters, holding only an optional message.
 */
using System;

public class CombiningException : Exception
{
	public CombiningException()
	{
	}

	public CombiningException(string message) : base(message)
	{
	}
}
