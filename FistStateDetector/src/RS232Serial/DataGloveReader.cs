/*
 * Owns the one serial connection to the glove. getDataGlove creates and sets up the instance on
 * first use and keeps it in a static field; if setUp fails the field is cleared, so the next call
 * tries again. getData asks for one reading and returns the raw reply, and Close releases the port
 * and clears the field so a later getDataGlove opens it anew.
 */
using System;
using System.IO.Ports;
using RS232;
using System.Threading;

namespace RS232Serial
{
    class DataGloveReader
    {
        Rs232 com;
        private static DataGloveReader dataGlove = null;

        public static DataGloveReader getDataGlove() 
        {
            if (dataGlove == null)
            {
                dataGlove = new DataGloveReader();

                if (!dataGlove.setUp())
                    dataGlove = null;
                
            }

            return dataGlove;

        }


        private bool setUp()
        {
            try
            {
                com = new Rs232();
                // Port 8 at 9600 baud, 8 data bits, no parity, 1 stop bit, 1500 ms timeout; "A" is
                // written once right after opening.
                com.BaudRate = 9600;
                com.DataBit = 8;
                com.StopBit = Rs232.DataStopBit.StopBit_1;
                com.Parity = Rs232.DataParity.Parity_None;
                com.Port = 8;
                com.Timeout = 1500;
                com.Rts = true;
                com.Dtr = true;
                com.Open();
                com.Write("A");
            }
            catch (Exception er)
            {
                Console.Out.WriteLine(er.Message);
                com.Close();
                return false;
            }
            return true;
        }

        /*
         * this class does not have public constructor to go around multiple instance of DataGlove reader at same time
         **/
        private DataGloveReader()
        {
        }

        public String getData()
        {
         
            
            
            try
            {
                // Both buffers are cleared so bytes left from an earlier reply do not mix into
                // this one.
                com.PurgeBuffer(Rs232.PurgeBuffers.TxClear);
                com.ClearInputBuffer();
               
                com.Write("T"); 
                // Waits 100 ms after the "T" request, then reads 33 bytes; GloveDataAnalyser needs
                // at least 31 of them.
                Thread.Sleep(100);
                com.Read(33);
               
                Console.WriteLine(com.InputStreamString);
                return com.InputStreamString;
            }
            catch (Exception err)
            {
                // Any read error gives null, which the analyser turns into a null hand.
                Console.Out.WriteLine(err.Message);
                return null;
            }

        }

        public void Close()
        {
             com.ClearInputBuffer();
             com.Close();
             com = null;
             // Clearing the static field lets the next getDataGlove build and open a new instance.
             dataGlove = null;
        }
    }
}
