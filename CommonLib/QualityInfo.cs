/*
 * One downloadable variant of a media item, holding its URL, size, output path, container and
 * quality label as settable values. Every field starts at its type's default except containerType,
 * which starts as UNKNOWN.
 */
namespace CommonLib
{
	public class QualityInfo
	{
		
		private ContainerType containerType = ContainerType.UNKNOWN;

		
		private string mediaUrl;

		
		/// <summary>
		/// Stored as int, so values above int.MaxValue cannot be held.
		/// </summary>
		private int fileSize;

		
		private string outputPath;

		
		/// <summary>
		/// A free-form string label, not a QualityTypes value.
		/// </summary>
		private string qualityType;

		
		public QualityInfo()
		{
		}

		
		public string MediaUrl
		{
			get
			{
				return this.mediaUrl;
			}
			set
			{
				this.mediaUrl = value;
			}
		}

		
		public int FileSize
		{
			get
			{
				return this.fileSize;
			}
			set
			{
				this.fileSize = value;
			}
		}

		
		public string OutputPath
		{
			get
			{
				return this.outputPath;
			}
			set
			{
				this.outputPath = value;
			}
		}

		
		public ContainerType ContainetType
		{
			get
			{
				return this.containerType;
			}
			set
			{
				this.containerType = value;
			}
		}

		
		public string QualityType
		{
			get
			{
				return this.qualityType;
			}
			set
			{
				this.qualityType = value;
			}
		}
	}
}
