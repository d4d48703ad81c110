/*
 * Turns sizes, resolutions and runtimes into display text. The Get*Group methods put a value into
 * a bucket, and the matching Format*Group methods label that bucket.
 */
namespace ROrganizer.Models
{
	public static class Formatter
	{
		private const long MB = 1024 * 1024;
		private const long GB = 1024 * MB;

		public static string FormatResolution(Resolution resolution)
		{
			return resolution.Width + "x" + resolution.Height;
		}

		// The quality bucket by height (or width, for wide frames): 1080, 720, 480 for SD; null without a resolution.
		public static int? GetResolutionGroup(Resolution resolution)
		{
			if (resolution == null)
				return null;
			// Either side is enough: 1920x800 gives 1080 by width, and 1280x720 gives 720 by
			// height.
			if (resolution.Width >= 1900 || resolution.Height >= 1000)
				return 1080;
			if (resolution.Width >= 1200 || resolution.Height >= 700)
				return 720;
			return 480;
		}

		public static string FormatResolutionGroup(int? group)
		{
			if (group == null)
				return "Unknown";
			// 480 gives "SD", and 1080 gives "HD 1080".
			return group >= 720 ? "HD " + group : "SD";
		}

		public static string FormatSize(long size)
		{
			// Under 1 GB, whole megabytes are truncated, so 1,572,864 bytes gives "1 MB". From 1
			// GB up, one decimal is shown: 1.5 GB gives "1.5 GB".
			return size < GB ? size / MB + " MB" : (size / (double)GB).ToString("0.0") + " GB";
		}

		public static long GetSizeGroup(long size)
		{
			// Whole gigabytes, truncated: 2.7 GB gives 2, which FormatSizeGroup shows as "2 - 3
			// GB".
			return size / GB;
		}

		public static string FormatSizeGroup(long group)
		{
			return group == 0 ? "Under 1 GB" : group + " - " + (group + 1) + " GB";
		}

		public static string FormatRuntime(int seconds)
		{
			// Hours and zero-padded minutes, with seconds dropped: 5400 gives "1:30".
			return string.Format("{0}:{1:00}", seconds / 3600, seconds / 60 % 60);
		}
	}
}
