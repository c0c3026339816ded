/*
 * Exception type with default and message constructors and no other members.
 */
using System;

public class LoginException : Exception
{
	public LoginException()
	{
	}

	public LoginException(string message) : base(message)
	{
	}
}
