/*
 * Callback signature that receives a chunk ID string and returns nothing.
 */
namespace CommonLib
{
	
	public delegate void ChunkSavedHandler(string chunkID);
}
