using System;

using System.Threading;

using AirPlug;
namespace AirPlug
{
	/// <summary>
	/// This is a simple program to test the system.
	/// </summary>
	class Tester : MessageAcceptor
	{
		private int counter = 0;
		
		[STAThread]
		static void Main(string[] args)
		{
			Tester tester = new Tester();
			
			AirPlug plug = new AirPlug("Tester", args.Length > 0 ? args[0] : "203.0.113.10", 10000,tester);
			if(!plug.init() )
			{
				Console.WriteLine("Fail to connect to CNS.");
				System.Windows.Forms.Application.Exit();
				return;
			}
			if(!plug.openTwoWayConnectionTo("WB1"))
			{
				Console.WriteLine("Could not open callback connection to WB1...");
			}
			if(plug.addTrigger("WB1", "Visage.Action", false).Length == 0)
			{
				Console.WriteLine("Could not register for messages of type Visage.Action...");
			} else {
				Console.WriteLine("Listening for messages of type Visage.Action...");
			}

			while ( true )
			{
				Message msg = new Message( "Tester2","WB1", "Visage.Action");
				msg.content = "WAVE";
				msg.language = "English";
				plug.postMessage( "WB1", msg, "" );
				Thread.Sleep(200);
			}
		}
		
		/// <summary>
		/// This method will be called only when there is a message that matches
		/// your trigger(s).
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public Message acceptMessage(Message message)
		{
			Console.WriteLine(counter + ". Accepted a regiestered message. ");
			counter++;
			return message;
		}
		
	}
}
