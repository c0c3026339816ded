/*
 * Distinct exception type for catching; holds only an optional message.
 */
using System;

public class ResumeException : Exception
{
	public ResumeException()
	{
	}

	public ResumeException(string message) : base(message)
	{
	}
}
