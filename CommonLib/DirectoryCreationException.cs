/*
 * Custom exception adding nothing to Exception except its own type.
 */
using System;

public class DirectoryCreationException : Exception
{
	public DirectoryCreationException()
	{
	}

	public DirectoryCreationException(string message) : base(message)
	{
	}
}
