/*
 * Exception type whose two constructors only pass through to Exception's constructors.
 */
using System;

public class ElementNotFoundException : Exception
{
	public ElementNotFoundException()
	{
	}

	public ElementNotFoundException(string message) : base(message)
	{
	}
}
