using System.Collections.Generic;

namespace CommonLib
{
	public class MediaInfo
	{
		
		private MediaType bn = MediaType.UNKNOWN;

		
		private Hosts bo = Hosts.UNKNOWN;

		
		private List<QualityInfo> bp;

		
		private LoginInfo bq;

		
		private CookieInfo br;

		
		private ProxyInfo bs;

		
		private string bt;

		
		private string bu;

		
		private int bv;

		
		private string bl;

		
		private string bm;

		
		public MediaInfo()
		{
			this.bp = new List<QualityInfo>();
			this.bq = new LoginInfo();
			this.br = new CookieInfo();
			this.bs = new ProxyInfo();
		}

		public string PageUrl
		{
			get
			{
				return this.bl;
			}
			set
			{
				this.bl = value;
			}
		}

		public string ThumbUrl
		{
			get
			{
				return this.bm;
			}
			set
			{
				this.bm = value;
			}
		}

		
		public MediaType MediaType
		{
			get
			{
				return this.bn;
			}
			set
			{
				this.bn = value;
			}
		}

		
		public Hosts Host
		{
			get
			{
				return this.bo;
			}
			set
			{
				this.bo = value;
			}
		}

		
		public List<QualityInfo> QualityInfos
		{
			get
			{
				return this.bp;
			}
			set
			{
				this.bp = value;
			}
		}

		
		public LoginInfo Login
		{
			get
			{
				return this.bq;
			}
			set
			{
				this.bq = value;
			}
		}

		
		public CookieInfo Cookie
		{
			get
			{
				return this.br;
			}
			set
			{
				this.br = value;
			}
		}

		
		public ProxyInfo Proxy
		{
			get
			{
				return this.bs;
			}
			set
			{
				this.bs = value;
			}
		}

		
		public string RedirectUrl
		{
			get
			{
				return this.bt;
			}
			set
			{
				this.bt = value;
			}
		}

		
		public string Title
		{
			get
			{
				return this.bu;
			}
			set
			{
				this.bu = value;
			}
		}

		
		public int Duration
		{
			get
			{
				return this.bv;
			}
			set
			{
				this.bv = value;
			}
		}
	}
}
