/*
 * Container kinds; _3GP has an underscore because identifiers cannot start with digits.
 */
namespace CommonLib
{
	
	public enum ContainerType
	{
		
		FLV,
		
		MP4,
		
		_3GP,
		
		UNKNOWN
	}
}
