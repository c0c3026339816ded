/*
 * Sealed, internal QualityInfo subtype adding private video size, bitrate, aspect-ratio and codec
 * fields.
 */
using CommonLib;

internal sealed class YouTubeFLVQualityInfo : QualityInfo
{
	private int videoWidth;

	private int videoHeight;

	private double bitrate;

	private float aspectRatio;

	private string videoCodec;

	private string audioCodec;

	public YouTubeFLVQualityInfo()
	{
	}
}
