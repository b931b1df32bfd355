/*
 * Main builds the shared instance, connects the plug with settings from Config, and then runs the
 * form. enableSR rebuilds a grammar, either dictation or the rules in rules.cfg, and enables a
 * shared recognition context. Each final result, except those of the Noise rule, is shown in the
 * form and posted to the whiteboard WB as a MY_TYPE message. Incoming plug messages are only
 * printed.
 */
using System;
using AirPlug;

// SAPIの音声認識入力をCNSに流す

namespace SapiTest
{
	internal class SpeechRecognition : MessageAcceptor
	{
		public const string VERSION = "0.0.0.1";
		public const string MY_NAME = "SAPI_SR";
		public const string MY_TYPE = "input.speech.text";
		public static SpeechRecognition SrObj;
		public static MainForm mainForm;

		/// <summary>
		/// Set by the form's radio buttons and read only when enableSR builds the grammar.
		/// </summary>
		public bool dictMode;
		SpeechLib.SpSharedRecoContext objRecoContext;
		SpeechLib.ISpeechRecoGrammar grammar;

		public string CNS_ADDRESS;
		public int CNS_PORT;
		public string WB;
		AirPlug.AirPlug plug;

		public SpeechRecognition()
		{
			Config conf = new Config();
			CNS_ADDRESS = conf.CNS_ADDRESS;
			CNS_PORT = conf.CNS_PORT;
			WB = conf.WHITE_BOARD;
		}

		public void enableSR()
		{
			// The shared context is created once, on the first start, and raises its events on
			// this thread.
			if (objRecoContext == null)
			{
				objRecoContext = new SpeechLib.SpSharedRecoContext();
				objRecoContext.Recognition += new SpeechLib._ISpeechRecoContextEvents_RecognitionEventHandler(RecoContext_Recognition);
				objRecoContext.Hypothesis += new SpeechLib._ISpeechRecoContextEvents_HypothesisEventHandler(RecoContext_Hypothesis);
			}

			// The context stays disabled while the old grammar is reset and a new one is loaded,
			// and is re-enabled at the end.
			objRecoContext.State = SpeechLib.SpeechRecoContextState.SRCS_Disabled;

			if (grammar != null) grammar.Reset(411);
			grammar = objRecoContext.CreateGrammar(0);

			if (dictMode)
			{
				grammar.DictationLoad("", SpeechLib.SpeechLoadOption.SLOStatic);
				grammar.DictationSetState(SpeechLib.SpeechRuleState.SGDSActive);
			}
			else
			{
				try
				{
					grammar.CmdLoadFromFile("rules.cfg", SpeechLib.SpeechLoadOption.SLOStatic);
				}catch(Exception ex){ System.Diagnostics.Debug.WriteLine(ex.StackTrace);}

				// Noise is made active so that background sound can match it and then be dropped
				// in RecoContext_Recognition instead of being posted.
				grammar.CmdSetRuleState("Noise", SpeechLib.SpeechRuleState.SGDSActive);
				grammar.CmdSetRuleState("Question", SpeechLib.SpeechRuleState.SGDSActive);
				grammar.CmdSetRuleState("Answer", SpeechLib.SpeechRuleState.SGDSActive);
			}

			objRecoContext.State = SpeechLib.SpeechRecoContextState.SRCS_Enabled;
		}

		public void disableSR()
		{
			objRecoContext.State = SpeechLib.SpeechRecoContextState.SRCS_Disabled;
		}

		[STAThread]
		static void Main(string[] args)
		{
			// SrObj must exist before the form is built, because MainForm's constructor reads it.
			SrObj = new SpeechRecognition();
			if (!SrObj.start())
				return;

			// mainForm is set before any recognition event can arrive, since events need enableSR,
			// which only the form's Start button calls.
			mainForm = new MainForm();
			System.Windows.Forms.Application.Run(mainForm);
		}

		public void RecoContext_Hypothesis(int StreamNumber, object StreamPosition, SpeechLib.ISpeechRecoResult Result)
		{
			System.Diagnostics.Debug.WriteLine("Hypothesis: " + Result.PhraseInfo.GetText(0, -1, true)
				+ ", " + StreamNumber + ", " + StreamPosition);
		}

		public void RecoContext_Recognition(int StreamNumber, object StreamPosition, SpeechLib.SpeechRecognitionType RecognitionType, SpeechLib.ISpeechRecoResult Result)
		{
			if (Result.PhraseInfo.Rule.Name.Equals("Noise"))
			{
				System.Diagnostics.Debug.WriteLine("Noise");
			}else{
				string str = Result.PhraseInfo.GetText(0, -1, true);
				// The same text also becomes the body of the posted message.
				mainForm.textBox1.Text = "Recognition: " + str + ", " + StreamNumber + ", " + StreamPosition;

				Message msg = new Message(MY_NAME, WB, MY_TYPE, str, "Japanese");
				Console.WriteLine(msg.toXML());
				Console.WriteLine(plug.postMessage(WB, msg, ""));
			}
		}

		public bool start()
		{
			// すかいぷらぐ 初期化
			plug = new AirPlug.AirPlug(MY_NAME, CNS_ADDRESS, CNS_PORT, this);
			// On a failed connection, Main returns before the form is shown.
			if (!plug.init())
			{
				Console.WriteLine("Fail to connect to CNS.");

				System.Windows.Forms.Application.Exit();
				return false;
			}
			Console.WriteLine("Plug initialized......");
			return true;
		}

		public Message acceptMessage(Message message)
		{
			Console.WriteLine(message.toXML());

			return null;
		}
	}
}
