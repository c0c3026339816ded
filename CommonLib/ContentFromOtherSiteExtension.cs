/*
 * Exception whose message is the site string passed to its constructor.
 */
using System;

public class ContentFromOtherSiteExtension : Exception
{
	public ContentFromOtherSiteExtension()
	{
	}

	public ContentFromOtherSiteExtension(string site) : base(site)
	{
	}
}
