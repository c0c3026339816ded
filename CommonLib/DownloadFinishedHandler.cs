/*
 * Parameterless void callback signature for a notification that carries no data.
 */
namespace CommonLib
{
	
	public delegate void DownloadFinishedHandler();
}
