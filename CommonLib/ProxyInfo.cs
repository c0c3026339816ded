/*
 * Holds a proxy URL and its login and password as plain settable strings, all null until assigned;
 * MediaInfo creates an empty instance in its constructor.
 */
namespace CommonLib
{
	
	public class ProxyInfo
	{
		
		private string proxyUrl;

		
		private string proxyLogin;

		
		private string proxyPassword;

		
		public ProxyInfo()
		{
		}

		
		public string ProxyUrl
		{
			get
			{
				return this.proxyUrl;
			}
			set
			{
				this.proxyUrl = value;
			}
		}

		
		public string ProxyLogin
		{
			get
			{
				return this.proxyLogin;
			}
			set
			{
				this.proxyLogin = value;
			}
		}

		
		public string ProxyPassword
		{
			get
			{
				return this.proxyPassword;
			}
			set
			{
				this.proxyPassword = value;
			}
		}
	}
}
