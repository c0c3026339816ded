namespace CommonLib
{
	
	public class ProxyInfo
	{
		
		private string bw;

		
		private string bx;

		
		private string bz;

		
		public ProxyInfo()
		{
		}

		
		public string ProxyUrl
		{
			get
			{
				return this.bw;
			}
			set
			{
				this.bw = value;
			}
		}

		
		public string ProxyLogin
		{
			get
			{
				return this.bx;
			}
			set
			{
				this.bx = value;
			}
		}

		
		public string ProxyPassword
		{
			get
			{
				return this.bz;
			}
			set
			{
				this.bz = value;
			}
		}
	}
}
