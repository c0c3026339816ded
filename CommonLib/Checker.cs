/*
 * Pre-flight checks that report problems only by throwing: a ping test raises
 * InternetConnectionException, and a disk check raises InputArgumentException or
 * FreeDiskSpaceException.
 */
using System.IO;
using System.Net.NetworkInformation;

namespace CommonLib
{
	public static class Checker
	{
		
		public static void checkInternetConnection()
		{
			string[] hosts = new string[]
			{
				Constants.PING_HOST
			};
			Ping ping = new Ping();
			PingReply pingReply = null;
			int failures = 0;
			// Any ping error, and the throw inside the loop, are caught below and replaced by a
			// fresh InternetConnectionException.
			try
			{
				foreach (string host in hosts)
				{
					pingReply = ping.Send(host);
					if (pingReply.Status != IPStatus.Success)
					{
						failures++;
					}
					if (failures == hosts.Length)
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
			long freeSpace = 0L;
			try
			{
				DriveInfo driveInfo = new DriveInfo(disk);
				freeSpace = driveInfo.AvailableFreeSpace;
			}
			catch
			{
			}
			// If DriveInfo failed, freeSpace stays 0, so any positive mediaSize throws.
			if (mediaSize > freeSpace)
			{
				throw new FreeDiskSpaceException();
			}
		}
	}
}
