/*
 * Byte codes for which MotionStar step failed, carried in the Error property of
 * MotionCaptureException.
 */
namespace MotionCapture
{

	public enum ErrorID : byte
	{
		SEND_COMMAND=1,
		SEND_WAKE_UP=2,
		GET_RESPONSE=3,
		CHK_RESPONSE=4,
		GET_STATUS_ALL=5,
		GET_STATUS_FBB=6,
		SEND_SHUTDOWN=7,
		SEND_STOP=8,
		SET_STATUS_FBB=9,
		SEND_STATUS=10,
		INITIALIZE=11,
		FINALIZE=12,
		SINGLE_SHOT = 13,
	}
}
