namespace CommonLib
{
	
	public class LoginInfo
	{
		
		private string bj;

		
		private string bk;

		
		public LoginInfo()
		{
		}

		
		public string Login
		{
			get
			{
				return this.bj;
			}
			set
			{
				this.bj = value;
			}
		}

		
		public string Password
		{
			get
			{
				return this.bk;
			}
			set
			{
				this.bk = value;
			}
		}
	}
}
