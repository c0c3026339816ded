/*
 * Mutable holder for one CookieContainer, which stays null until Cookies is assigned.
 */
using System.Net;

namespace CommonLib
{
	public class CookieInfo
	{
		
		private CookieContainer cookies;

		
		public CookieInfo()
		{
		}

		
		public CookieContainer Cookies
		{
			get
			{
				return this.cookies;
			}
			set
			{
				this.cookies = value;
			}
		}
	}
}
