/*
 * Quality identifiers; QualityInfo.QualityType itself is a string, not this enum.
 */
namespace CommonLib
{
	
	public enum QualityTypes
	{
		
		YOUTUBE_FLV_1,
		
		YOUTUBE_MP4_1,
		
		YOUTUBE_MP4_2,
		
		UNKNOWN
	}
}
