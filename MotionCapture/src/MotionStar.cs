/*
 * Talks to a sensor server in fixed-layout binary packets: a 16-byte header plus an optional
 * payload, over TCP or connected UDP. initialize connects, sends wake-up and reads the system
 * status. Then, for each flagged sensor address, it reads the setup, edits format, report rate and
 * button bit, and sends the setup back. single_shot requests one data packet, which parse_data
 * turns into MC_Data; finalize sends stop and shutdown and closes the streams. Each exchange runs
 * send, get_response, chk_response, and the reply lands in the shared response field that the next
 * step reads. BinaryReader and BinaryWriter are little-endian, so the multi-byte wire values the
 * code uses pass through bswap.
 */
namespace MotionCapture
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Collections;

   

    /// <summary>
    /// One instance owns one connection; its methods share the writer, the reader and the response
    /// field, so exchanges must run one at a time.
    /// </summary>
    public class MotionStar
    {
        #region Constant Flags and Variables
        /// <summary>
        /// Length of the per-address status table: BN_SYSTEM_STATUS reads exactly this many
        /// fbbstatus bytes, and address n sits at index n - 1.
        /// </summary>
        protected internal const int BN_MAX_ADDR = 120;
        /// <summary>
        /// Format names indexed by the 4-bit format code, 16 entries for codes 0 to 15.
        /// </summary>
        private string[] formattxt = { "No Data",
										   "Position",
										   "Angles",
										   "Matrix",
										   "Position/Angle",
										   "Position/Matrix",
										   "No Data",
										   "Quaternion",
										   "Position/Quaternion",
										   "No Data",
										   "No Data",
										   "No Data",
										   "No Data",
										   "No Data",
										   "No Data",
										   "No Data" };


        /// <summary>
        /// Per format code, the dataFormat byte initialize sends: the high nibble is the word count
        /// and the low nibble is the code. Index 4 gives 100 = 0x64, six 16-bit words of format 4;
        /// codes 14 and 15 hold -1.
        /// </summary>
        static short[] rtbl = { 0,			/*BN_NODATA*/
							   49,		    /* BN_POS */
							  50,			/* BN_ANGLES */
							  147,			/* BN_MATRIX */
							  100,			/* BN_POSANG */
							  197,			/* BN_POSMAT */
							  0,			/* NODATA */
							  71,			/* BN_QUAT */
							  120,			/* BN_POSQUAT */
							  0,
							  0,
							  0,
							  0,
							  0,
							  -1,			/* BN_THRUDATA */
							  -1			/* BN_BADDATA */
						};		/* NODATA */
		

        // messages to server
		private const int  MSG_WAKE_UP		= 0x0a;
		private const int  MSG_SHUT_DOWN	= 0x0b;
		/// <summary>
		/// Sent with xtype 0 for the system status, and with xtype set to a sensor address for that
		/// sensor's setup.
		/// </summary>
		private const int  MSG_GET_STATUS	= 0x65;
		/// <summary>
		/// Carries the 70-byte BN_BIRD_STATUS payload built by send_status.
		/// </summary>
		private const int  MSG_SEND_SETUP	= 0x66;
		private const int  MSG_SINGLE_SHOT	= 0x67;
		private const int  MSG_RUN_CONTINUOUS	= 0x68;
		private const int  MSG_STOP_DATA	= 0x69;
		private const int  MSG_SEND_DATA	= 0x6a;
			
		// responses from server
		private const int  RSP_WAKE_UP		= 0x014;
		private const int  RSP_SHUT_DOWN	= 0x015;
		private const int  RSP_GET_STATUS	= 0x0c9;
		private const int  RSP_SEND_SETUP	= 0x0ca;
		private const int  RSP_SINGLE_SHOT	= 0x0cb;
		private const int  RSP_RUN_CONTINUOUS	= 0x0cc;
		private const int  RSP_STOP_DATA	= 0x0cd;
		private const int  RSP_SEND_DATA	= 0x0ce;

		// others
		private const byte DATA_PACKET		= 0xd2;
		private const byte DATA_PACKET_ACK	= 0xd3;
		private const int  RSP_ILLEGAL		= 0x28;
		private const int  RSP_UNKNOWN		= 0x32;
			
		//some server-specific flags
		private const int MSG_SYNC_SEQUENCE = 0x1E;
		private const int RSP_SYNC_SEQUENCE = 0x1F;
		
		//parseMsg global ERROR flags
		const int ESEQUENCE      = 1;		/* Missing packet - sequence # ! OK */
		const int ESEQSOME       = 2;		/* Missing some packets (1-bird_rate) */
		const int ESEQLOTS       = 3;		/* Missing lots of packets (>bird_rate) ! BAD */
		const int ESEQEQUAL      = 4;		/* Duplicate packet (sequence #s equal)        */
		const int EUNEXPECTED    = 5;		/* Unexpected packet                           */
		const int EBADPACKET     = 6;		/* bad/corrupt packet */
		const int EILLEGALSTATUS = 7;		/* Illegal status */
		const int EILLEGALSETUP = 8;		/* Illegal setup */
		const int ENOTREADY	     = 9;
		
		// these are the bitmasks for the first byte in the status
		// table for each bird.  You mask the status number against
		// the thing you wish to check the status of.  ANY CHANGE TO
		// THE STATUS FLAGS FOLLOWS CHANGES TO THE MICROCODE!
		// The first nibble concerns system status and the second
		// nibble concerns FBB status--
		const byte BN_SYS_RUNNING      = 0x80;
		const byte BN_SYS_ERROR        = 0x40;
		const byte BN_SYS_FBB_ERROR    = 0x20;
		const byte BN_SYS_LOCAL_ERROR  = 0x10;
		const byte BN_SYS_LOCAL_POWER  = 0x08;
		const byte BN_SYS_MASTER       = 0x04;
		const byte BN_SYS_SYNCTYPE     = 0x02;
		const byte BN_SYS_CRTSYNC      = 0x01;
		const byte BN_FBB_ACCESSIBLE   = 0x80;
		const byte BN_FBB_RUNNING      = 0x40;
		const byte BN_FBB_RCVR         = 0x20;
		const byte BN_FBB_ERC          = 0x10;
		const byte BN_FBB_XMT3         = 0x08;
		const byte BN_FBB_XMT2         = 0x04;
		const byte BN_FBB_XMT1         = 0x02;
		const byte BN_FBB_XMT0         = 0x01;

		// These are the status flags for MotionStar.  Note that since
		// thes are in the flock_status byte 3, they are typecast as bytes.
		// ANY CHANGE TO THE STATUS FLAGS FOLLOWS CHANGES TO THE MICROCODE!
		const byte BN_FLOCK_ERROR        = 0x80;
		const byte BN_FLOCK_RUNNING      = 0x40;
		const byte BN_FLOCK_BUTTONS      = 0x08;
		const byte BN_FLOCK_RCVR         = 0x04;
		const byte BN_FLOCK_XMTR         = 0x02;
		const byte BN_FLOCK_XMTR_ON      = 0x01;
		const byte BN_FLOCK_SUDDEN       = 0x20;
		const byte BN_FLOCK_XYZREF       = 0x10;
		/// <summary>
		/// ORed into each sensor's setup byte in initialize; it has the same value, 0x08, as
		/// BN_FLOCK_BUTTONS.
		/// </summary>
		const byte BN_FLOCK_APPENDBUT    = 0x08;
		const byte BN_FLOCK_ACN_FILTER   = 0x04;
		const byte BN_FLOCK_ACW_FILTER   = 0x02;
		const byte BN_FLOCK_DC_FILTER    = 0x01;

		// Different types of machines
		const int BN_MODEL_STANDALONE = 1;
		const int BN_MODEL_ERC        = 2;
		const int BN_MODEL_MSTAR      = 3;
		const int BN_MODEL_PCBIRD     = 4;
		const int BN_MODEL_SPACEPAD   = 5;
		const int BN_MODEL_MOTIONSTAR = 6;
		const int BN_MODEL_WIRELESS   = 7;

		/// <summary>
		/// Bit tested on each fbbstatus byte in initialize; addresses whose byte lacks it are
		/// neither read nor set up.
		/// </summary>
		const int BN_XMTR_ERT      = 0x80;
		const int BN_XMTR_ACTIVE   = 0x10;


		// Hemisphere commands have been changed to provide four distinct
		// hemispheres.  This is done so that the ERC can correctly use
		// transmitter ERT serial numbers to identify the transmitter
		// options.
		const int BN_HEM_FRONT     = 0x00;
		const int BN_HEM_REAR      = 0x01;
		const int BN_HEM_UPPER     = 0x02;
		const int BN_HEM_LOWER     = 0x03;
		const int BN_HEM_LEFT      = 0x04;
		const int BN_HEM_RIGHT     = 0x05;
		const byte BUTTON_FLAG = 0x80;  

		// These are the data formats for each bird.  The numbers of
		// kind of weird.  They may be changed in the future to be a
		// little more direct.  They ARE backwards compatible, however.
		// You can mask any of them later when you get the data---
		const int BN_NODATA    =  0;
		const int BN_POS       =  1;
		const int BN_ANGLES    =  2;
		const int BN_MATRIX    =  3;
		/// <summary>
		/// The only format parse_data turns into values, and the one birdFormat requests.
		/// </summary>
		const int BN_POSANG    =  4;
		const int BN_POSMAT    =  5;
		const int BN_QUAT      =  7;
		const int BN_POSQUAT   =  8;
		const int BN_THRUDATA = 14;
		const int BN_BADDATA  = 15;

		/// <summary>
		/// Static, so shared by every instance: initialize overwrites it for each sensor it sets
		/// up, and the scaling of the last one applies to all later position parsing.
		/// </summary>
		private static float posScale;

		/// <summary>
		/// Maps a raw angle of 32767 to 180 and -32767 to -180; one raw step is about 0.0055.
		/// </summary>
		private float angScale = (float)(180.0 / 32767.0);
		
		/// <summary>
		/// Set from the system status; it is the highest address the sensor loop in initialize
		/// visits.
		/// </summary>
		private int nDevices;
		/// <summary>
		/// Only set in TCP mode; UDP keeps its socket inside DatagramStream.
		/// </summary>
		private TcpClient server;
		/// <summary>
		/// Either the TCP NetworkStream or a DatagramStream; every command and reply goes through
		/// it.
		/// </summary>
		private Stream cmdStream;
		
		/// <summary>
		/// Writer and reader wrap the same stream; closing either one closes that stream as well.
		/// </summary>
		private BinaryWriter cmdWriter;
		private BinaryReader resReader;
    
		/// <summary>
		/// Holds the latest reply only: each get_response replaces its header and data, and
		/// chk_response, parse_data and the status readers read it right after.
		/// </summary>
		private BN_PACKET response = new BN_PACKET();
		/// <summary>
		/// Static, so all instances draw from one counter; each send takes the current value and
		/// then increments it.
		/// </summary>
		public static ushort sequence = 0;
		sbyte[] inbuf = new sbyte[80];

		//these variables are used for converting our custom data to native Motion Star format
		int birdFormat = BN_POSANG;
		/// <summary>
		/// Addresses 2 through birdsRequired + 1 get birdFormat; later ones get no data.
		/// </summary>
		int birdsRequired = 120;
		/// <summary>
		/// Written into the reportRate byte of every configured sensor.
		/// </summary>
		byte reportRate = 1;

		#endregion

		#region Structure and Class Definitions


		/// <summary>
		/// Filled by get_status_all in initialize; the sensor loop reads chassisDevices and
		/// fbbstatus from it.
		/// </summary>
		private BN_SYSTEM_STATUS sys = new BN_SYSTEM_STATUS();
		/// <summary>
		/// Reused for every address: get_status_fbb refills it from each reply before the edits and
		/// the send.
		/// </summary>
		private BN_BIRD_STATUS bird  = new BN_BIRD_STATUS();
		#endregion

		
			
		/// <summary>
		/// Packet header of nine fields totalling 16 bytes with no padding, so getSize and the
		/// length of getBytes agree; send_command relies on that when it writes getSize bytes.
		/// </summary>
		struct BN_HEADER
		{
			internal ushort	sequence;
			ushort	milliseconds;
			uint	seconds;
			internal byte	type;
			internal byte	xtype;
			internal byte	protocol;
			internal byte	errorCode;
			ushort	errorCodeExtension;
			internal ushort	numBytes;
			/// <summary>
			/// Writes the fields in declaration order, each little-endian, giving 16 bytes.
			/// </summary>
			internal byte[] getBytes()
			{	//messy but forces a lot of flexibility 
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write(this.sequence);
				bw.Write(this.milliseconds);
				bw.Write(this.seconds);
				bw.Write(this.type);
				bw.Write(this.xtype);
				bw.Write(this.protocol);
				bw.Write(this.errorCode);
				bw.Write(this.errorCodeExtension);
				bw.Write(this.numBytes);
				return ms.ToArray();
			}

			/// <summary>
			/// Reads the fields in the same order getBytes writes them; multi-byte fields keep wire
			/// byte order, which is why callers bswap numBytes.
			/// </summary>
			internal void setValues(byte[] data)
			{  // This is really tedious... but fine.  
				MemoryStream mStream = new MemoryStream(data);
				BinaryReader bReader = new BinaryReader(mStream);
				this.sequence = bReader.ReadUInt16();
				this.milliseconds = bReader.ReadUInt16();
				this.seconds = bReader.ReadUInt32();
				this.type = bReader.ReadByte();
				this.xtype = bReader.ReadByte();
				this.protocol = bReader.ReadByte();
				this.errorCode = bReader.ReadByte();
				this.errorCodeExtension = bReader.ReadUInt16();
				this.numBytes = bReader.ReadUInt16();
				bReader.Close();
				mStream.Close();
			}

			/// <summary>
			/// sizeof needs an unsafe context; it is 16 here: 2 + 2 + 4 + four single bytes + 2 +
			/// 2.
			/// </summary>
			internal static unsafe int getSize() { return sizeof(BN_HEADER); }
		};
  
		/// <summary>
		/// Payload of the system status reply; setValues consumes 136 bytes: 5 single bytes, 6
		/// rates, 3 bytes, 2 revision bytes and 120 status bytes.
		/// </summary>
		class BN_SYSTEM_STATUS
		{/* Current system status */
			byte   sys;
			byte   error;
			byte   naddrs;
			byte                            nservers;
			byte                            transmitter;
			sbyte[]  rate = new sbyte[6];
			byte                            chassisID; /* 0-3 */
			internal byte                            chassisDevices; /* Number of devices in the chassis */
			byte                            firstAddress;
			byte[] softRev = new byte[2];
			internal byte[]  fbbstatus = new byte[120];		/* Status of FB bus items */

			/// <summary>
			/// A payload shorter than 136 bytes makes a read throw EndOfStreamException, which
			/// get_status_all passes on unwrapped.
			/// </summary>
			internal void setValues(byte[] data)
			{  // This is really tedious... but fine.  
				MemoryStream mStream = new MemoryStream(data);
				BinaryReader bReader = new BinaryReader(mStream);
				this.sys = bReader.ReadByte();
				this.error = bReader.ReadByte();
				this.naddrs = bReader.ReadByte();
				this.nservers = bReader.ReadByte();
				this.transmitter = bReader.ReadByte();
				for(int i = 0; i < 6; i++) 
					this.rate[i] = bReader.ReadSByte();
				this.chassisID = bReader.ReadByte();
				this.chassisDevices = bReader.ReadByte();
				this.firstAddress = bReader.ReadByte();
				for (int i = 0; i < 2; i++) 
					this.softRev[i] = bReader.ReadByte();
				// One byte per bus address, with address 1 at index 0.
				for (int b = 0; b < BN_MAX_ADDR; b++) 
					this.fbbstatus[b] = bReader.ReadByte();
			}
        
		}


	
		/// <summary>
		/// First 16 bytes of a sensor's setup, kept in wire byte order: nothing in it is swapped,
		/// so scaling needs bswap before use.
		/// </summary>
		struct BN_BIRD_HEADER { /* Current XMTR/RCVR status (Network order) */
			byte	status, model;
			ushort	softwareRev;
			byte    	errorCode;
			internal byte   	setup;
			internal byte 	dataFormat;
			internal byte	reportRate;
			internal ushort	scaling;
			byte	hemisphere,FBBaddress;
			ushort    spare1;
			ushort    spare2;

			internal void setValues(byte[] data)
			{  // This is really tedious... but fine.  
				MemoryStream mStream = new MemoryStream(data);
				BinaryReader bReader = new BinaryReader(mStream);
				this.status = bReader.ReadByte();
				this.model = bReader.ReadByte();
				this.softwareRev = bReader.ReadUInt16();
				this.errorCode = bReader.ReadByte();
				this.setup =bReader.ReadByte();
				this.dataFormat = bReader.ReadByte();
				this.reportRate = bReader.ReadByte();
				this.scaling = bReader.ReadUInt16();
				this.hemisphere = bReader.ReadByte();
				this.FBBaddress = bReader.ReadByte();
				this.spare1= bReader.ReadUInt16();
				this.spare2= bReader.ReadUInt16();
				
				bReader.Close();
				mStream.Close();
			
			}
		
			/// <summary>
			/// Writes the same fields in the order setValues reads them, so edited single-byte
			/// fields go back in place and the rest round-trip unchanged.
			/// </summary>
			internal byte[] getBytes()
			{	//messy but forces a lot of flexibility 
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write(this.status);
				bw.Write(this.model);
				bw.Write(this.softwareRev);
				bw.Write(this.errorCode);
				bw.Write(this.setup);
				bw.Write(this.dataFormat);
				bw.Write(this.reportRate);
				bw.Write(this.scaling);
				bw.Write(this.hemisphere);
				bw.Write(this.FBBaddress);
				bw.Write(this.spare1);
				bw.Write(this.spare2);
				return ms.ToArray();
			}
		};

		/// <summary>
		/// A sensor's full setup, 70 bytes; initialize reads it, edits header fields and sends it
		/// back.
		/// </summary>
		class BN_BIRD_STATUS
		{
			internal BN_BIRD_HEADER header;	/* Network order */
			FILTER_TABLE alphaMin;	/* Network order */
			FILTER_TABLE alphaMax;	/* Network order */
			FILTER_TABLE Vm;		/* Network order */
			ANGLES_TABLE xyzReferenceFrame;	/* Network order */
			ANGLES_TABLE xyzAngleAlign;	/* Network order */

			public BN_BIRD_STATUS()
			{
				this.header = new BN_BIRD_HEADER();
				this.alphaMin = new FILTER_TABLE();
				this.alphaMax = new FILTER_TABLE();
				this.Vm = new FILTER_TABLE();
				this.xyzReferenceFrame = new ANGLES_TABLE();
				this.xyzAngleAlign = new ANGLES_TABLE();
			}
		
			/// <summary>
			/// Reads the 16-byte header, three 14-byte filter tables and two 6-byte angle tables in
			/// wire order; if the payload runs short, ReadBytes returns fewer bytes and the nested
			/// reader throws EndOfStreamException.
			/// </summary>
			internal unsafe void setValues(byte[] data)
			{ 
				MemoryStream mStream = new MemoryStream(data);
				BinaryReader bReader = new BinaryReader(mStream);
				// First the header structure
				byte[] temp = bReader.ReadBytes(sizeof(BN_BIRD_HEADER));
				this.header.setValues(temp);
				// Then the alpha, min, max, and Vm arrays
				temp=bReader.ReadBytes(FILTER_TABLE.getSize());
				this.alphaMin.setValues(temp);
				temp=bReader.ReadBytes(FILTER_TABLE.getSize());
				this.alphaMax.setValues(temp);
				temp=bReader.ReadBytes(FILTER_TABLE.getSize());
				this.Vm.setValues(temp);
				// Then the reference frames
				temp=bReader.ReadBytes(ANGLES_TABLE.getSize());
				this.xyzReferenceFrame.setValues(temp);
				temp=bReader.ReadBytes(ANGLES_TABLE.getSize());
				this.xyzAngleAlign.setValues(temp);
				bReader.Close();
				mStream.Close();
			}

			/// <summary>
			/// Writes the parts in the order setValues reads them, so only fields changed in
			/// between differ from what the sensor reported.
			/// </summary>
			internal byte[] getBytes()
			{	//messy but forces a lot of flexibility 
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write(this.header.getBytes());
				bw.Write(alphaMin.getBytes());
				bw.Write(alphaMax.getBytes());
				bw.Write(Vm.getBytes());
				bw.Write(xyzReferenceFrame.getBytes());
				bw.Write(xyzAngleAlign.getBytes());
				
				return ms.ToArray();
			}
			
			/// <summary>
			/// 16 + 3 × 14 + 2 × 6 = 70 bytes, used by send_status as the payload length.
			/// </summary>
			internal static unsafe int getSize() { return sizeof(BN_BIRD_HEADER)+FILTER_TABLE.getSize()*3 +ANGLES_TABLE.getSize()*2; }
		}

		class FILTER_TABLE 
		{
			ushort[] entry = new ushort[7];	
			internal void setValues(byte[] data)
			{  // This is really tedious... but fine.  
				MemoryStream mStream = new MemoryStream(data);
				BinaryReader bReader = new BinaryReader(mStream);
				for (int i = 0; i < 7; i++) 
					this.entry[i] = bReader.ReadUInt16();
				bReader.Close();
				mStream.Close();
			}
			internal byte[] getBytes()
			{	//messy but forces a lot of flexibility 
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				for(int i = 0; i < 7; i++)
					bw.Write(this.entry[i]);
				return ms.ToArray();
			}

			/// <summary>
			/// Seven ushort entries make 14 bytes.
			/// </summary>
			internal static int  getSize(){ return 14;}

		};

		class ANGLES_TABLE
		{
			ushort[]  angle = new ushort[3];	/* Az, El and Roll (network order) */
			
			internal void setValues(byte[] data)
			{  // This is really tedious... but fine.  
				MemoryStream mStream = new MemoryStream(data);
				BinaryReader bReader = new BinaryReader(mStream);
				for (int i = 0; i < 3; i++) 
					this.angle[i] = bReader.ReadUInt16();
				bReader.Close();
				mStream.Close();
			}

			internal byte[] getBytes()
			{	//messy but forces a lot of flexibility 
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				for(int i = 0; i < 3; i++)
					bw.Write(this.angle[i]);
				return ms.ToArray();
			}

			/// <summary>
			/// Three ushorts, matching the three reads in setValues.
			/// </summary>
			internal static int  getSize() { return 6;}

		
		}
		/// <summary>
		/// One data record, parsed from the front of the remaining packet payload.
		/// </summary>
		class BN_DATA 
		{
			internal byte	addr;
			internal byte    format;
			internal byte[]   data;
			internal byte[]   button = new byte[2];	
			
			/// <summary>
			/// addr and format come from the first two bytes; data takes everything after them
			/// except the last two bytes of the buffer, and button takes those last two. Data
			/// therefore starts at the record's first value word, and the parse offsets count from
			/// there.
			/// </summary>
			internal void setValues(byte[] new_data) 
			{ 
				MemoryStream mStream = new MemoryStream(new_data);
				BinaryReader bReader = new BinaryReader(mStream);
				this.addr = bReader.ReadByte();
				this.format = bReader.ReadByte();
				// For example, a 36-byte remainder gives 32 data bytes.
				int len = mStream.ToArray().Length-2-2;
				this.data = new byte[len];
				for (int i = 0; i < len; i++) 
					this.data[i] = bReader.ReadByte();
				for (int i= 0; i < 2; i++) 
					this.button[i] = bReader.ReadByte();
				bReader.Close();
				mStream.Close();
			}

		}
          
		/// <summary>
		/// Header plus payload; used both for the stored reply and for the setup packet that
		/// send_status builds.
		/// </summary>
		class BN_PACKET 
		{
			internal BN_HEADER header;
			internal byte[]   data;


			/// <summary>
			/// data must be set before this call, because BinaryWriter.Write rejects a null array.
			/// </summary>
			internal byte[] getBytes()
			{	//messy but forces a lot of flexibility 
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write(this.header.getBytes());
				bw.Write(this.data);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// A connected datagram socket as a stream: each write goes as one datagram, and reads take
		/// from the last datagram received until it is used up.
		/// </summary>
		class DatagramStream : Stream
		{
			private Socket socket;
			/// <summary>
			/// Starts empty so that the first Read receives; position equal to its length means the
			/// datagram is used up.
			/// </summary>
			private byte[] datagram = new byte[0];
			private int position = 0;

			internal DatagramStream(Socket socket)
			{
				this.socket = socket;
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				if (position == datagram.Length)
				{
					// 65536 bytes hold any IPv4 UDP datagram; only the received bytes are kept.
					byte[] received = new byte[65536];
					// A zero-length datagram leaves n at 0 below, which get_response treats as a
					// closed connection.
					datagram = new byte[socket.Receive(received)];
					Array.Copy(received, datagram, datagram.Length);
					position = 0;
				}
				// Returns at most what is left of the current datagram; a request spanning two
				// datagrams takes two calls, which get_response loops for.
				int n = Math.Min(count, datagram.Length - position);
				Array.Copy(datagram, position, buffer, offset, n);
				position += n;
				return n;
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				// send_command and send_status each write a whole packet in one call, so each
				// packet leaves as exactly one datagram.
				socket.Send(buffer, offset, count, SocketFlags.None);
			}

			/// <summary>
			/// Closing the stream closes the socket, so the closes in finalize release the UDP
			/// connection.
			/// </summary>
			public override void Close()
			{
				socket.Close();
				base.Close();
			}

			public override bool CanRead { get { return true; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return true; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
			/// <summary>
			/// Nothing is buffered; Write sends straight away.
			/// </summary>
			public override void Flush() { }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }
		}

		#region Main Functions

		/// <summary>
		/// Keeps the default address and TCP mode.
		/// </summary>
		public MotionStar()
		{
		}

		/// <summary>
		/// Only stores the address; nothing connects until initialize.
		/// </summary>
		public MotionStar(string ip)
		{
			this.ip_address = ip;
		}

        /// <summary>
        /// Initialise motion MCsensor
        /// </summary>
        public void initialize(string newIP)
        {
            this.ip_address = newIP;
            this.initialize();
        }

		/// <summary>
		/// Stores the mode before delegating, so the connection is opened with it.
		/// </summary>
		public void initialize(string newIP,Mode mode)
		{
			this.mode = mode;
			this.initialize(newIP);
		}

		/// <summary>
		/// Must run before single_shot or finalize, which use the writer, reader and stream made
		/// here.
		/// </summary>
		public void initialize()
		{
			
			try
			{
				if(this.mode == Mode.TCP)
				{
					this.server = new TcpClient(ip_address,TCP_PORT);
					this.server.NoDelay = true;
					this.cmdStream = this.server.GetStream();
				}
				else if (this.mode == Mode.UDP)
				{
					Socket s = new Socket(AddressFamily.InterNetwork,SocketType.Dgram,ProtocolType.Udp);
					// Resolves the address string and connects, so Send and Receive use that one
					// endpoint.
					IPEndPoint iep = new IPEndPoint(Dns.GetHostByAddress(ip_address).AddressList[0],UDP_PORT);
					s.Connect(iep);
					this.cmdStream = new DatagramStream(s);
				}

				// With a Mode other than TCP or UDP, cmdStream is still null here, so this
				// constructor throws ArgumentNullException and initialize fails as INITIALIZE.
				this.cmdWriter= new BinaryWriter(this.cmdStream);
				this.resReader = new BinaryReader(this.cmdStream);
				// Wake-up must come before the status read, and the status must be read before the
				// loop below, which uses sys.
				send_wakeup(this.cmdWriter,this.resReader);
				get_status_all(this.cmdWriter,this.resReader,this.sys);

			}
			catch (MotionCaptureException e)
			{
				// Any failure up to here is rethrown as INITIALIZE after the stream is closed; the
				// inner ErrorID is only logged.
				Console.WriteLine("In initialization: " + e.Error);
				if (this.cmdStream != null) this.cmdStream.Close();
				throw new MotionCaptureException(ErrorID.INITIALIZE);
			}
			catch (Exception e)
			{
				Console.WriteLine("In initialization: " + e);
				if (this.cmdStream != null) this.cmdStream.Close();
				throw new MotionCaptureException(ErrorID.INITIALIZE);
			}
		
			nDevices = this.sys.chassisDevices;

			// Starts at 2 and includes nDevices, so with 4 devices addresses 2, 3 and 4 are
			// checked.
			for (byte cnt = 2; cnt <= nDevices; ++cnt)	// Skip ERC (addr 1)
			{
				if ((this.sys.fbbstatus[cnt - 1] & BN_XMTR_ERT) > 0)	
				{
					// Not inside a try here, so a failure here leaves initialize as GET_STATUS_FBB
					// rather than INITIALIZE.
					this.get_status_fbb(this.cmdWriter,this.resReader,cnt,this.bird);
					// With birdsRequired set to 2, addresses 2 and 3 get birdFormat and address 4
					// onward gets BN_NODATA.
					if (cnt <= this.birdsRequired + 1)		// 0 - sensor 1, 1 - sensor 2 etc, until bird required
						this.bird.header.dataFormat = (byte)rtbl[birdFormat];
					else	// remaining sensors set to no data
						this.bird.header.dataFormat = BN_NODATA; 
					// Overwrites whatever rate the sensor reported.
					this.bird.header.reportRate = this.reportRate;
					// Button data is appended on top of whatever setup the sensor reported, leaving
					// its other bits as they were.
					this.bird.header.setup |= BN_FLOCK_APPENDBUT;
					// scaling was read without swapping, so bswap restores its value; a raw
					// position of 32767 then maps to the full scaling value.
					posScale = bswap(bird.header.scaling) / 32767.0f;
				
					try 
					{
						this.set_status_fbb(this.cmdWriter,this.resReader,cnt,this.bird);
					}
					catch (MotionCaptureException e)
					{
						Console.WriteLine("In initialization: " + e.Error);
						throw new MotionCaptureException(ErrorID.INITIALIZE);
					
					}
				}				
			}
		}

		/// <summary>
		/// Sends stop before shutdown; the finally closes writer, reader and stream whatever the
		/// outcome.
		/// </summary>
		public void finalize()
		{
			try
			{
				send_stop(this.cmdWriter,this.resReader);
				send_shutdown(this.cmdWriter,this.resReader);
			}
			catch (MotionCaptureException e)
			{
				Console.WriteLine("In finalization: " + e.Error);
				throw new MotionCaptureException(ErrorID.FINALIZE);
			}
			catch(Exception e)
			{
				// Failures other than MotionCaptureException are only logged, so finalize returns
				// normally after closing.
				Console.WriteLine(e);
			}
			finally
			{
				this.cmdWriter.Close();
				this.resReader.Close();
				this.cmdStream.Close();
			}
		}
		
		[STAThread]
		static void Main(string[] args)
		{
		    // The first argument, if given, replaces the default address.
		    MotionStar mc = args.Length > 0 ? new MotionStar(args[0]) : new MotionStar();
			mc.initialize();

			// Each result is discarded; the loop only runs five request-and-parse cycles.
			for(int t = 0; t < 5; t++)
				mc.single_shot();

			mc.finalize();
			Console.WriteLine("Ended Successfully!");
			Console.ReadLine();
		}
		
		#endregion

		#region Send Functions

		/// <summary>
		/// Starts streaming, then reads and parses data packets forever; only an exception ends the
		/// loop.
		/// </summary>
		private void run_continuous(BinaryWriter cmdWriter, BinaryReader cmdReader)
		{
			Console.WriteLine("RUN");
			
			this.send_command(cmdWriter,MSG_RUN_CONTINUOUS,0);
			this.get_response(cmdReader,false);
			
			chk_response(cmdReader,RSP_RUN_CONTINUOUS);

			while(true)
			{
				this.get_response(cmdReader,true);
				chk_response(cmdReader,DATA_PACKET);
				parse_data(this.response);
			
			}
        
		}

        /// <summary>
        /// Needs a completed initialize; one request yields one data packet, parsed into MC_Data.
        /// </summary>
        public MC_Data single_shot()
		{
			try
			{
				this.send_command(this.cmdWriter,MSG_SINGLE_SHOT,0);
				this.get_response(resReader,true); 
				// Because it expects DATA_PACKET, chk_response skips nothing here and only logs a
				// mismatch.
				this.chk_response(resReader,DATA_PACKET);
			}
			catch (MotionCaptureException e)
			{
				Console.WriteLine("In single shot: " + e.Error);
				throw new MotionCaptureException(ErrorID.SINGLE_SHOT);
			}
			
			// Outside the try, so a parse failure is not wrapped as SINGLE_SHOT.
			return this.parse_data(this.response);
		}
		
		/// <summary>
		/// Reads three big-endian int16 words starting at idxStart and scales each by posScale; it
		/// needs 6 bytes from idxStart on.
		/// </summary>
		private float[] parse_position(byte[] data, int idxStart)
		{
			float[] position = new float[3];
			MemoryStream ms = new MemoryStream(data);
			ms.Seek(idxStart,SeekOrigin.Begin);
			BinaryReader br = new BinaryReader(ms);

			for(int t = 0; t < 3; t++)				
				position[t] = posScale * bswap(br.ReadInt16());
			
			br.Close();
			ms.Close();
			return position;
		}

		/// <summary>
		/// Same layout as parse_position, but scaled by angScale: wire bytes 40 00 read as 0x0040,
		/// swap to 0x4000 = 16384, and give about 90.
		/// </summary>
		private float[] parse_angles(byte[] data, int idxStart)
		{
			float[] angles = new float[3];
			MemoryStream ms = new MemoryStream(data);
			ms.Seek(idxStart,SeekOrigin.Begin);
			BinaryReader br = new BinaryReader(ms);

			for(int t = 0; t < 3; t++)				
				angles[t] = angScale * bswap(br.ReadInt16());
			
			br.Close();
			ms.Close();
			return angles;
		}

		/// <summary>
		/// Walks the payload record by record, using the header's numBytes as the byte budget; each
		/// POSANG record adds one six-float array, position then angles.
		/// </summary>
		private MC_Data parse_data(BN_PACKET packet)
		{
			// numBytes arrived in wire order, hence bswap.
			ushort numBytes = bswap(packet.header.numBytes);
			int point = 0;
			byte addr;
			int format = BN_NODATA;
			int recordsize = 4;
			MC_Data data = new MC_Data();
			BN_DATA bn_data = new BN_DATA();
			ArrayList recordData = new ArrayList();

			while (numBytes > 0)
			{

				// Copies the unread remainder so that BN_DATA always parses from offset 0 of the
				// current record.
				byte[] temp_data = new byte[packet.data.Length - point];
				Array.Copy(packet.data,point,temp_data,0,temp_data.Length);
				bn_data.setValues(temp_data);
				
				addr =  (byte)((bn_data.addr & ~BUTTON_FLAG) - 1);	// get the sensor addr.
				format = bn_data.format & 0x0F;  // low 4 bits: format, high 4 bits: word count.
				
			
				switch(format)
				{
					// A no-data record is the address, the format and the buttons.
					case BN_NODATA: // NO DATA
						// 4 bytes: address, format and two button bytes.
						numBytes -= (ushort)recordsize;
						point += recordsize;
						break;
				// The record is 16 bytes: address, format, 3 position words (6 bytes), 3 angle
				// words (6 bytes) and 2 button bytes, matching the 0x64 format byte from rtbl.
				case BN_POSANG: 
					

						float[] position_angles = new float[6];
						float[] position = this.parse_position(bn_data.data,0);
						// Angles start 6 bytes in, right after the three position words.
						float[] angles = this.parse_angles(bn_data.data,6);

						
						for(int t = 0; t < 3; t++)
							position_angles[t] = position[t];

						for(int t = 0; t < 3; t++)
							position_angles[3+t] = angles[t];
															
						recordData.Add(position_angles);
						numBytes -= 16;
						point +=16;
						// Only set once a POSANG record is seen; a packet with none leaves format
						// at 0.
						data.format = McDataFormat.POSITION_ANGLE;
						break;

					default:
						// An unrecognised format ends the walk, dropping that record and any
						// records after it.
						numBytes = 0;
						break;
				}	
				
			} 
			
			// Copies the list into a jagged array in record order.
			data.data = new float[recordData.Count][];
            //copy values 
            for (int i = 0; i < recordData.Count; i++)
            {
                data.data[i] = recordData[i] as float[];
            }
			return data;
		}


		/// <summary>
		/// Sends a header-only command: numBytes is 0 and xtype is as given.
		/// </summary>
		private void send_command(BinaryWriter cmdWriter, byte cmd, byte xtype)
		{
			BN_HEADER cmd_packet = new BN_HEADER();
			cmd_packet.type = cmd;
			cmd_packet.xtype = xtype;
			cmd_packet.sequence = sequence;
			// ushort arithmetic wraps from 65535 to 0 in the default unchecked context.
			sequence++;
			cmd_packet.errorCode = 0;
			// Same protocol value that send_status uses.
			cmd_packet.protocol = 3;
			cmd_packet.numBytes = 0;
		
			try
			{
				// Writes all 16 header bytes in one call, which is one datagram under UDP.
				cmdWriter.Write(cmd_packet.getBytes(),0,BN_HEADER.getSize());
			}
			catch (Exception e)
			{
				Console.WriteLine("In send_command:" + e);
				throw new MotionCaptureException(ErrorID.SEND_COMMAND);
			}
		}

		/// <summary>
		/// First exchange after connecting; any failure is rethrown as SEND_WAKE_UP.
		/// </summary>
		private void send_wakeup(BinaryWriter cmdWriter, BinaryReader cmdReader)
		{
			
			try 
			{
				this.send_command(cmdWriter,MSG_WAKE_UP,0);
				this.get_response(cmdReader,false); 
				this.chk_response(cmdReader,RSP_WAKE_UP);
			}
			catch (MotionCaptureException e)
			{
				Console.WriteLine("In send_wakeup: " + e.Error);
				throw new MotionCaptureException(ErrorID.SEND_WAKE_UP);
			}
		}

		/// <summary>
		/// Reads the header in full first, then exactly numBytes of payload. The wait flag has no
		/// effect here. A Read that returns 0, the connection closed, fails as GET_RESPONSE.
		/// </summary>
		private void  get_response(BinaryReader cmdReader, bool  wait)
		{
			// read and readin advance together; read is the buffer offset and readin the count.
			int toread = BN_HEADER.getSize(), readin = 0, read=0, temp;
			byte[] inbuf = new byte[BN_HEADER.getSize()];

			while (readin < toread)
			{
				try
				{
					// Asks only for the bytes still missing, so a short read resumes at the right
					// offset.
					temp = cmdReader.Read(inbuf,read,(toread-readin));
				}
				catch (Exception e)
				{
					Console.WriteLine("In get_response: " + e);
					throw new MotionCaptureException(ErrorID.GET_RESPONSE);
				}
				if (temp == 0)
					throw new MotionCaptureException(ErrorID.GET_RESPONSE);
				readin += temp;
				read+=temp;
			}
			// The header must be stored before numBytes can be read from it.
			response.header.setValues(inbuf);
			// Now check to see if there is any data and if not,  exit
			toread = 0; readin = 0; read=0;
			// numBytes is big-endian on the wire; for example, wire bytes 00 88 read as 0x8800 and
			// swap back to 136.
			toread = bswap(this.response.header.numBytes);
			inbuf = new byte[toread];

			if (toread > 0)
			{
				try
				{
					while (readin < toread)
					{
						temp = cmdReader.Read(inbuf,read,(toread-readin));
						if (temp == 0)
							throw new MotionCaptureException(ErrorID.GET_RESPONSE);
						readin += temp;
						read+=temp;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("In get_response: " + e);
					throw new MotionCaptureException(ErrorID.GET_RESPONSE);
				}
			}
			// With no payload this stores an empty array, never null, so callers can read its
			// Length.
			this.response.data = inbuf;
		}

		/// <summary>
		/// Reads the system status into sys; a type mismatch is only logged by chk_response, so sys
		/// is filled from whatever payload came back.
		/// </summary>
		private void get_status_all (BinaryWriter cmdWriter, BinaryReader cmdReader, BN_SYSTEM_STATUS sys)
		{
			Console.WriteLine("GET SYS STATUS");
			try 
			{
				this.send_command(cmdWriter,MSG_GET_STATUS,0);
				this.get_response(cmdReader,false); 
				this.chk_response(cmdReader,RSP_GET_STATUS);
				sys.setValues(this.response.data);
			}
			catch(MotionCaptureException e) 
			{
				Console.WriteLine("In get_status_all: " + e.Error);
				throw new MotionCaptureException(ErrorID.GET_STATUS_ALL);
			}
		
		}

		/// <summary>
		/// Checks response against the expected type after discarding any data packets; a mismatch
		/// is logged but not thrown, so only read failures raise CHK_RESPONSE.
		/// </summary>
		private void chk_response(BinaryReader cmdReader, byte expected)
		{
			try
			{
				// Data packets can arrive before a command's reply; they are read and dropped
				// until another type shows up.
				if (expected != DATA_PACKET) 
					while (this.response.header.type == DATA_PACKET)
						this.get_response(cmdReader,false);
				if (this.response.header.type != expected) 
				{
					Console.WriteLine("Bad response.");
					print_header(this.response.header);
				}
			}
			
			catch(MotionCaptureException e)
			{
				Console.WriteLine("In chk_response: " + e.Error);
				throw new MotionCaptureException(ErrorID.CHK_RESPONSE);
			}
		}

		/// <summary>
		/// Reads one sensor's setup into bird; xtype carries the address.
		/// </summary>
		private void get_status_fbb(BinaryWriter cmdWriter, BinaryReader cmdReader, byte addr, BN_BIRD_STATUS bird)
		{
			Console.WriteLine("GET BIRD " + addr +" STATUS");
			
			try 
			{
                this.send_command(cmdWriter, MSG_GET_STATUS, addr);
                this.get_response(cmdReader, false);
                this.chk_response(cmdReader, RSP_GET_STATUS);
			}
			
			catch(MotionCaptureException e)
			{
				Console.WriteLine("In get_status_fbb: " + e.Error);
				throw new MotionCaptureException(ErrorID.GET_STATUS_FBB);
			}
			Console.WriteLine("set value length " + this.response.data.Length);
			// Runs after the try, so errors from a short payload in setValues come out unwrapped.
			bird.setValues(this.response.data);
		}

		/// <summary>
		/// Sends bird as the setup for addr, then waits for RSP_SEND_SETUP.
		/// </summary>
		private void set_status_fbb(BinaryWriter cmdWriter, BinaryReader cmdReader, byte addr, BN_BIRD_STATUS bird)
		{
			Console.WriteLine("SET BIRD " + addr);
			
			try 
			{

                // send_status only writes; the reply is read here.
                this.send_status(cmdWriter, cmdReader, addr, bird);
                this.get_response(cmdReader, false);
                this.chk_response(cmdReader, RSP_SEND_SETUP);
			}
			catch(MotionCaptureException e)
			{
				Console.WriteLine("In set_status_fbb: " + e.Error);
				throw new MotionCaptureException(ErrorID.SET_STATUS_FBB);			
			}
		}

		/// <summary>
		/// Builds a header plus the 70-byte setup and writes them as one buffer.
		/// </summary>
		private void send_status(BinaryWriter cmdWriter, BinaryReader cmdReader, byte xtype, BN_BIRD_STATUS data)
		{
			BN_PACKET setup = new BN_PACKET() ;
			setup.header.type = MSG_SEND_SETUP;
			setup.header.xtype = xtype;
			// Takes the current sequence, then increments it, and sends the value byte-swapped.
			setup.header.sequence = bswap(sequence++);
			setup.header.errorCode = 0;
			setup.header.protocol = 3;
			// 70 = 0x0046 swaps to 0x4600; written little-endian that is 00 46, which is 70 in
			// big-endian.
			setup.header.numBytes = bswap( (ushort)BN_BIRD_STATUS.getSize());
			setup.data = data.getBytes();
			try 
			{
				// One write, so under UDP the header and setup go in a single datagram.
				cmdWriter.Write(setup.getBytes());
			}
			catch(Exception e)
			{
				Console.WriteLine("Error during send status " + e);
				throw new MotionCaptureException(ErrorID.SEND_STATUS);
			}
		}		
			
		/// <summary>
		/// Ends streaming; finalize calls it before send_shutdown.
		/// </summary>
		private void send_stop(BinaryWriter cmdWriter, BinaryReader cmdReader)
		{
			Console.WriteLine("STOP");
			
			try
			{
				this.send_command(cmdWriter,MSG_STOP_DATA,0);
                this.get_response(cmdReader, false);
                this.chk_response(cmdReader, RSP_STOP_DATA);
			}
			catch(MotionCaptureException e)
			{
				Console.WriteLine("Error in send_stop: " + e.Error);
				throw new MotionCaptureException(ErrorID.SEND_STOP);	    	
			}
		}
		
		/// <summary>
		/// Last exchange before finalize closes the streams.
		/// </summary>
		private void send_shutdown(BinaryWriter cmdWriter, BinaryReader cmdReader)
		{
			Console.WriteLine("SHUTDOWN");
			try 
			{
				this.send_command(cmdWriter,MSG_SHUT_DOWN,0);
                this.get_response(cmdReader, false);
                this.chk_response(cmdReader, RSP_SHUT_DOWN);
			}
			catch (MotionCaptureException e)
			{
				Console.WriteLine("Error in send_stop: " + e.Error);
				throw new MotionCaptureException(ErrorID.SEND_SHUTDOWN);
			}
		}
		#endregion

		#region Tool Functions
		private void print_header(BN_HEADER header)
		{
		} 
		#endregion

		#region Endian Swappers
		/// <summary>
		/// Writes the value little-endian into a 2-byte buffer, swaps the bytes and reads them
		/// back; for example, 0x0046 becomes 0x4600. The MemoryStream wraps msb, so the swap
		/// changes what the reader sees.
		/// </summary>
		public static ushort bswap(ushort ori)
		{
			byte[] msb =new byte[2];
			MemoryStream ms = new MemoryStream(msb);
			BinaryWriter bw = new BinaryWriter(ms);
			bw.Write(ori);
			byte temp = msb[0];
			msb[0] = msb[1];
			msb[1]=temp;
			
			ms.Seek(0,SeekOrigin.Begin);

			BinaryReader br = new BinaryReader(ms);
			return br.ReadUInt16();
		}

		/// <summary>
		/// Signed variant: wire bytes 00 64 read as 25600 and swap to 100; -2 (0xFFFE) swaps to
		/// -257 (0xFEFF).
		/// </summary>
		public static short bswap(short ori)
		{
			byte[] msb =new byte[2];
			MemoryStream ms = new MemoryStream(msb);
			BinaryWriter bw = new BinaryWriter(ms);
			bw.Write(ori);
			byte temp = msb[0];
			msb[0] = msb[1];
			msb[1]=temp;
			
			ms.Seek(0,SeekOrigin.Begin);

			BinaryReader br = new BinaryReader(ms);
			return br.ReadInt16();
		} 
		#endregion

		#region Connection Parameters
		
		public static string VERSION = "0.0.0.1";
		/// <summary>
		/// Address used when none is passed to a constructor or to initialize.
		/// </summary>
		private string ip_address = "10.228.144.92";

		

		private byte[] buf = new byte[10];
		/// <summary>
		/// Chooses the transport initialize opens; TCP unless it is set through initialize(newIP,
		/// mode).
		/// </summary>
		Mode mode = Mode.TCP;
		
		#endregion

        #region constants

		/// <summary>
		/// Only the port for the chosen mode is used.
		/// </summary>
		private const int TCP_PORT = 6000;		// unique port for this server
		private const int UDP_PORT = 5000;

		#endregion
		
	}

	/// <summary>
	/// Transport for initialize: a TCP stream or a connected UDP socket.
	/// </summary>
	public enum Mode
	{
		TCP =0,
		UDP = 1
	}
}
