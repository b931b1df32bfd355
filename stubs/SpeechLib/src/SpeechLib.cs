// Stand-in for the speech API's interop (SpeechLib) and its shared recogniser. There is no
// microphone here: each line of standard input is one utterance. In command and control it is
// recognised under the active rule that holds it as a phrase (rules come from a plain XML grammar
// file); under dictation any line is recognised, with an empty rule name. The events are raised on
// the thread that created the context, through its message loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace SpeechLib
{
    public enum SpeechRecoContextState
    {
        SRCS_Disabled = 0,
        SRCS_Enabled = 1
    }

    public enum SpeechLoadOption
    {
        SLOStatic = 0
    }

    public enum SpeechRuleState
    {
        SGDSActive = 1
    }

    public enum SpeechRecognitionType
    {
        SRTStandard = 0
    }

    public delegate void _ISpeechRecoContextEvents_RecognitionEventHandler(int StreamNumber, object StreamPosition, SpeechRecognitionType RecognitionType, ISpeechRecoResult Result);
    public delegate void _ISpeechRecoContextEvents_HypothesisEventHandler(int StreamNumber, object StreamPosition, ISpeechRecoResult Result);

    public interface ISpeechPhraseRule
    {
        string Name { get; }
    }

    public interface ISpeechPhraseInfo
    {
        ISpeechPhraseRule Rule { get; }
        string GetText(int StartElement, int Elements, bool UseReplacements);
    }

    public interface ISpeechRecoResult
    {
        ISpeechPhraseInfo PhraseInfo { get; }
    }

    public interface ISpeechRecoGrammar
    {
        void Reset(int NewLanguage);
        void DictationLoad(string TopicName, SpeechLoadOption LoadOption);
        void DictationSetState(SpeechRuleState State);
        void CmdLoadFromFile(string FileName, SpeechLoadOption LoadOption);
        void CmdSetRuleState(string Name, SpeechRuleState State);
    }

    /// <summary>
    /// A context on the shared recogniser. Utterances heard while it is disabled are lost.
    /// </summary>
    public class SpSharedRecoContext
    {
        public event _ISpeechRecoContextEvents_RecognitionEventHandler Recognition;
        public event _ISpeechRecoContextEvents_HypothesisEventHandler Hypothesis;
        public SpeechRecoContextState State { get; set; }

        private readonly List<RecoGrammar> grammars = new List<RecoGrammar>();
        private readonly Control loop = new Control();
        private int streamPosition;

        public SpSharedRecoContext()
        {
            IntPtr handle = loop.Handle;
            TextReader microphone = Console.In;
            Thread t = new Thread(() => listen(microphone));
            t.IsBackground = true;
            t.Start();
        }

        public ISpeechRecoGrammar CreateGrammar(object GrammarId)
        {
            RecoGrammar grammar = new RecoGrammar();
            grammars.Add(grammar);
            return grammar;
        }

        private void listen(TextReader microphone)
        {
            try
            {
                string utterance;
                while ((utterance = microphone.ReadLine()) != null)
                {
                    utterance = utterance.Trim();
                    if (utterance.Length > 0)
                        loop.Invoke((MethodInvoker)delegate { hear(utterance); });
                }
            }
            catch (Exception)
            {
                // the window that listened is gone
            }
        }

        private void hear(string utterance)
        {
            if (State != SpeechRecoContextState.SRCS_Enabled)
                return;
            foreach (RecoGrammar grammar in grammars)
            {
                string rule = grammar.ruleOf(utterance);
                if (rule == null)
                    continue;
                Phrase phrase = new Phrase(rule, utterance);
                streamPosition += utterance.Length;
                if (Hypothesis != null)
                    Hypothesis(1, streamPosition, phrase);
                if (Recognition != null)
                    Recognition(1, streamPosition, SpeechRecognitionType.SRTStandard, phrase);
                return;
            }
        }
    }

    class RecoGrammar : ISpeechRecoGrammar
    {
        private readonly Dictionary<string, List<string>> rules = new Dictionary<string, List<string>>();
        private readonly List<string> active = new List<string>();
        private bool dictationLoaded;
        private bool dictationActive;

        public void Reset(int NewLanguage)
        {
            rules.Clear();
            active.Clear();
            dictationLoaded = false;
            dictationActive = false;
        }

        public void DictationLoad(string TopicName, SpeechLoadOption LoadOption)
        {
            dictationLoaded = true;
        }

        public void DictationSetState(SpeechRuleState State)
        {
            dictationActive = dictationLoaded && State == SpeechRuleState.SGDSActive;
        }

        /// <summary>
        /// Reads a grammar of RULE elements, each NAME holding its phrases as P elements.
        /// </summary>
        public void CmdLoadFromFile(string FileName, SpeechLoadOption LoadOption)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FileName);
            foreach (XmlElement rule in doc.GetElementsByTagName("RULE"))
            {
                List<string> phrases = new List<string>();
                foreach (XmlElement p in rule.GetElementsByTagName("P"))
                    phrases.Add(p.InnerText.Trim());
                rules[rule.GetAttribute("NAME")] = phrases;
            }
        }

        public void CmdSetRuleState(string Name, SpeechRuleState State)
        {
            if (!rules.ContainsKey(Name))
                throw new ArgumentException("No rule named " + Name + " is loaded.");
            active.Remove(Name);
            if (State == SpeechRuleState.SGDSActive)
                active.Add(Name);
        }

        /// <summary>
        /// The rule an utterance is recognised under: "" under dictation, else the active rule
        /// that holds it; null when nothing recognises it.
        /// </summary>
        internal string ruleOf(string utterance)
        {
            if (dictationActive)
                return "";
            foreach (string name in active)
                if (rules[name].Contains(utterance))
                    return name;
            return null;
        }
    }

    class Phrase : ISpeechRecoResult, ISpeechPhraseInfo, ISpeechPhraseRule
    {
        private readonly string rule;
        private readonly string text;

        public Phrase(string rule, string text)
        {
            this.rule = rule;
            this.text = text;
        }

        public ISpeechPhraseInfo PhraseInfo
        {
            get { return this; }
        }

        public ISpeechPhraseRule Rule
        {
            get { return this; }
        }

        public string Name
        {
            get { return rule; }
        }

        /// <summary>
        /// The whole phrase, as 011 asks for it (from element 0, all elements).
        /// </summary>
        public string GetText(int StartElement, int Elements, bool UseReplacements)
        {
            return text;
        }
    }
}
