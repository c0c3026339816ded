/*
 * Save modes; Constants.SAVE_TYPE defaults to TO_CHUNK_FILES, not TO_ONE_FILE.
 */
namespace CommonLib
{
	
	public enum SaveType
	{
		
		TO_ONE_FILE,
		
		TO_CHUNK_FILES
	}
}
