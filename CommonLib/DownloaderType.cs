/*
 * Protocol kinds HTTP, FTP and RTMP, plus a separate UNKNOWN member.
 */
namespace CommonLib
{
	
	public enum DownloaderType
	{
		
		HTTP,
		
		FTP,
		
		RTMP,
		
		UNKNOWN
	}
}
