/*
 * Exception type with default and message constructors and no extra data.
 */
using System;

public class ProxyCreationException : Exception
{
	public ProxyCreationException()
	{
	}

	public ProxyCreationException(string message) : base(message)
	{
	}
}
