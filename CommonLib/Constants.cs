/*
 * Shared settings as public static fields rather than const, so any code may reassign them at
 * runtime; Checker.checkInternetConnection pings PING_HOST.
 */
namespace CommonLib
{
	
	public static class Constants
	{
		
		public static int SIMPLE_PACKAGE_SIZE = 8192;

		
		public static int CHUNK_SIZE = 262144;

		
		public static int MAX_CHUNK_COUNT = 30;

		
		public static int SILENT_INTERVAL = 3600000;

		
		/// <summary>
		/// The default save mode picks separate chunk files over one file.
		/// </summary>
		public static SaveType SAVE_TYPE = SaveType.TO_CHUNK_FILES;

		
		public static int RESTART_COUNT = 3;

		
		public static int PARSER_TIMEOUT = 20000;

		
		public static DownloadMethodType DOWNLOAD_METHOD_TYPE = DownloadMethodType.WEB_CLIENT;

		
		public static bool USE_THREAD_WAITING = true;

		
		public static int THREAD_WAITING_TIMEOUT = 2000;

		
		public static int REDOWNLOAD_COUNT = 3;

		
		public static string PING_HOST = "www.google.com";
	}
}
