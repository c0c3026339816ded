/*
 * Media kinds; MediaInfo starts with UNKNOWN until a caller assigns one.
 */
namespace CommonLib
{
	
	public enum MediaType
	{
		
		VIDEO,
		
		AUDIO,
		
		PICTURE,
		
		UNKNOWN
	}
}
