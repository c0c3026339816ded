/*
 * Two parser states; STOPED is the first member, so it equals default(ParserState).
 */
namespace CommonLib
{
	
	public enum ParserState
	{
		
		STOPED,
		
		STARTED
	}
}
