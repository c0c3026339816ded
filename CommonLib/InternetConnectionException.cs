/*
 * Thrown by Checker.checkInternetConnection whenever the ping check fails or errors.
 */
using System;

public class InternetConnectionException : Exception
{
	public InternetConnectionException()
	{
	}

	public InternetConnectionException(string message) : base(message)
	{
	}
}
