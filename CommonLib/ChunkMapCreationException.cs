/*
 * Exception type with no extra state beyond Exception's optional message.
 */
using System;

public class ChunkMapCreationException : Exception
{
	public ChunkMapCreationException()
	{
	}

	public ChunkMapCreationException(string message) : base(message)
	{
	}
}
