/*
 * Exception type distinguished only by its type and optional message.
 */
using System;

public class RegionException : Exception
{
	public RegionException()
	{
	}

	public RegionException(string message) : base(message)
	{
	}
}
