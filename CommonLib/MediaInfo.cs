/*
 * Describes one media item and what is needed to fetch it: host, media type, title, duration,
 * page, thumbnail and redirect URLs, and the list of QualityInfo variants. The constructor creates
 * an empty quality list and empty login, cookie and proxy holders, so those four start non-null
 * while the string fields start null.
 */
using System.Collections.Generic;

namespace CommonLib
{
	public class MediaInfo
	{
		
		/// <summary>
		/// Both enum fields start at UNKNOWN instead of value 0 (VIDEO, YOUTUBE), so an unset value
		/// cannot be mistaken for a real one.
		/// </summary>
		private MediaType mediaType = MediaType.UNKNOWN;

		
		private Hosts host = Hosts.UNKNOWN;

		
		private List<QualityInfo> qualityInfos;

		
		private LoginInfo login;

		
		private CookieInfo cookie;

		
		private ProxyInfo proxy;

		
		private string redirectUrl;

		
		private string title;

		
		private int duration;

		
		private string pageUrl;

		
		private string thumbUrl;

		
		public MediaInfo()
		{
			this.qualityInfos = new List<QualityInfo>();
			this.login = new LoginInfo();
			this.cookie = new CookieInfo();
			this.proxy = new ProxyInfo();
		}

		public string PageUrl
		{
			get
			{
				return this.pageUrl;
			}
			set
			{
				this.pageUrl = value;
			}
		}

		public string ThumbUrl
		{
			get
			{
				return this.thumbUrl;
			}
			set
			{
				this.thumbUrl = value;
			}
		}

		
		public MediaType MediaType
		{
			get
			{
				return this.mediaType;
			}
			set
			{
				this.mediaType = value;
			}
		}

		
		public Hosts Host
		{
			get
			{
				return this.host;
			}
			set
			{
				this.host = value;
			}
		}

		
		/// <summary>
		/// The setter swaps in the given list reference itself, so later changes to that list show
		/// through QualityInfos.
		/// </summary>
		public List<QualityInfo> QualityInfos
		{
			get
			{
				return this.qualityInfos;
			}
			set
			{
				this.qualityInfos = value;
			}
		}

		
		public LoginInfo Login
		{
			get
			{
				return this.login;
			}
			set
			{
				this.login = value;
			}
		}

		
		public CookieInfo Cookie
		{
			get
			{
				return this.cookie;
			}
			set
			{
				this.cookie = value;
			}
		}

		
		public ProxyInfo Proxy
		{
			get
			{
				return this.proxy;
			}
			set
			{
				this.proxy = value;
			}
		}

		
		public string RedirectUrl
		{
			get
			{
				return this.redirectUrl;
			}
			set
			{
				this.redirectUrl = value;
			}
		}

		
		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}

		
		public int Duration
		{
			get
			{
				return this.duration;
			}
			set
			{
				this.duration = value;
			}
		}
	}
}
