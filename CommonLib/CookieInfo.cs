using System.Net;

namespace CommonLib
{
	public class CookieInfo
	{
		
		private CookieContainer bi;

		
		public CookieInfo()
		{
		}

		
		public CookieContainer Cookies
		{
			get
			{
				return this.bi;
			}
			set
			{
				this.bi = value;
			}
		}
	}
}
