/*
 * Exception type adding nothing to Exception except its type identity.
 */
using System;

public class SaverCreationException : Exception
{
	public SaverCreationException()
	{
	}

	public SaverCreationException(string message) : base(message)
	{
	}
}
