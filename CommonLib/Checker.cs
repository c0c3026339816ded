using System.IO;
using System.Net.NetworkInformation;

namespace CommonLib
{
	public static class Checker
	{
		
		public static void checkInternetConnection()
		{
			string[] array = new string[]
			{
				Constants.PING_HOST
			};
			Ping ping = new Ping();
			PingReply pingReply = null;
			int num = 0;
			try
			{
				foreach (string destinationNameOrAddress in array)
				{
					pingReply = ping.Send(destinationNameOrAddress);
					if (pingReply.Status != IPStatus.Success)
					{
						num++;
					}
					if (num == array.Length)
					{
						throw new InternetConnectionException();
					}
				}
			}
			catch
			{
				throw new InternetConnectionException();
			}
		}

		
		public static void checkFreeDiskSpace(string disk, int mediaSize)
		{
			if (string.IsNullOrEmpty(disk) || mediaSize <= 0)
			{
				throw new InputArgumentException();
			}
			long num = 0L;
			try
			{
				DriveInfo driveInfo = new DriveInfo(disk);
				num = driveInfo.AvailableFreeSpace;
			}
			catch
			{
			}
			if ((long)mediaSize > num)
			{
				throw new FreeDiskSpaceException();
			}
		}
	}
}
