/*
 * Mutable login and password pair; both start null, and MediaInfo creates an empty instance in its
 * constructor.
 */
namespace CommonLib
{
	
	public class LoginInfo
	{
		
		private string login;

		
		private string password;

		
		public LoginInfo()
		{
		}

		
		public string Login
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

		
		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}
	}
}
