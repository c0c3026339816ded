/*
 * Exception type holding nothing beyond Exception's optional message string.
 */
using System;

public class ParsingException : Exception
{
	public ParsingException()
	{
	}

	public ParsingException(string message) : base(message)
	{
	}
}
