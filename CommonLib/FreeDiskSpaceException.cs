/*
 * Thrown by Checker.checkFreeDiskSpace when mediaSize exceeds the drive's available space.
 */
using System;

public class FreeDiskSpaceException : Exception
{
	public FreeDiskSpaceException()
	{
	}

	public FreeDiskSpaceException(string message) : base(message)
	{
	}
}
