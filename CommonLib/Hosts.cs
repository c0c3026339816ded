/*
 * Host values; MediaInfo.Host starts at UNKNOWN until a caller sets it.
 */
namespace CommonLib
{
	
	public enum Hosts
	{
		
		YOUTUBE,
		
		UNKNOWN
	}
}
