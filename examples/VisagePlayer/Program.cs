using System;
using VisageOpenAir;

namespace VisagePlayer
{
    /// <summary>
    /// Example: does the face-animation player's part, which cannot run here. Starts the
    /// VisageAgent and takes its operations as the player would, printing each one.
    /// </summary>
    class Program
    {
        static void Main(String[] args)
        {
            VisageAgent agent = new VisageAgent();
            agent.start();
            while (true)
            {
                Operation op = agent.getNextOperation();
                if (op.command == PlayerCommand.Null)
                    System.Threading.Thread.Sleep(100);
                else
                    System.Console.WriteLine(op.command + " " + op.text);
            }
        }
    }
}
