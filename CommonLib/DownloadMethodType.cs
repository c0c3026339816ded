/*
 * Two download methods; Constants.DOWNLOAD_METHOD_TYPE selects WEB_CLIENT by default.
 */
namespace CommonLib
{
	
	public enum DownloadMethodType
	{
		
		REQUEST,
		
		WEB_CLIENT
	}
}
