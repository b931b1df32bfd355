/*
 * Exception that carries the ErrorID of the protocol step that failed.
 */
namespace MotionCapture
{
	public class MotionCaptureException : System.ApplicationException 
	{
		#region Members
		
		private ErrorID error;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves Error at 0, which no ErrorID member names.
		/// </summary>
		public MotionCaptureException()
		{
		}

		public MotionCaptureException(ErrorID error) : this()
		{

			this.Error = error;
			
		}

		#endregion 

		#region Properties

		public ErrorID Error
		{
			get
			{ return this.error;}
			set
			{ this.error = value;}
		}
		#endregion
	}
}
