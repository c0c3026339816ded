namespace CommonLib
{
	public class QualityInfo
	{
		
		private ContainerType cd = ContainerType.UNKNOWN;

		
		private string ca;

		
		private int cb;

		
		private string cc;

		
		private string ce;

		
		public QualityInfo()
		{
		}

		
		public string MediaUrl
		{
			get
			{
				return this.ca;
			}
			set
			{
				this.ca = value;
			}
		}

		
		public int FileSize
		{
			get
			{
				return this.cb;
			}
			set
			{
				this.cb = value;
			}
		}

		
		public string OutputPath
		{
			get
			{
				return this.cc;
			}
			set
			{
				this.cc = value;
			}
		}

		
		public ContainerType ContainetType
		{
			get
			{
				return this.cd;
			}
			set
			{
				this.cd = value;
			}
		}

		
		public string QualityType
		{
			get
			{
				return this.ce;
			}
			set
			{
				this.ce = value;
			}
		}
	}
}
