/*
 * Thrown by Checker.checkFreeDiskSpace for an empty disk name or non-positive size.
 */
using System;

public class InputArgumentException : Exception
{
	public InputArgumentException()
	{
	}

	public InputArgumentException(string message) : base(message)
	{
	}
}
