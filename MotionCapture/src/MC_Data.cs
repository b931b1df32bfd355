/*
 * One parsed sample: a format tag and one float array per record.
 */
namespace MotionCapture
{
	public struct MC_Data
	{
		public McDataFormat format;
		public float[][] data;
	}

	public enum McDataFormat : byte
	{
		POSITION_ANGLE = 4,
	}
}
