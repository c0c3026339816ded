/*
 * Exception type that adds only its own identity to Exception.
 */
using System;

public class NeedLoginException : Exception
{
	public NeedLoginException()
	{
	}

	public NeedLoginException(string message) : base(message)
	{
	}
}
