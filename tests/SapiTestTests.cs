/*
 * Drives the speech recognizer end to end, with standard input standing in for the microphone and
 * a listener checking what is posted as input.speech.text. A recognizer aimed at port 1 on
 * loopback must fail to start, and the shared one must start before the window opens on its own
 * STA thread.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SapiTest;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Standard input that hands out the lines a test says, as they are said.
    /// </summary>
    class SpokenLines : TextReader
    {
        /// <summary>
        /// Take blocks until the test adds a line, so the recognizer reads each phrase only when
        /// the test supplies it.
        /// </summary>
        public readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public override string ReadLine()
        {
            return lines.Take();
        }
    }

    [Collection("AIR")]
    public class SpeechRecognitionTests
    {
        [Fact]
        public void CommandPhrasesArePostedNoiseIsDroppedDictationTakesAny()
        {
            Listener speech = new Listener("speech_listener", "input.speech.text");
            TextReader stdin = Console.In;
            SpokenLines microphone = new SpokenLines();
            Console.SetIn(microphone);
            SpeechRecognition unreachable = new SpeechRecognition();
            unreachable.CNS_ADDRESS = "127.0.0.1";
            unreachable.CNS_PORT = 1;
            Assert.False(unreachable.start());
            SpeechRecognition.SrObj = new SpeechRecognition();
            Assert.True(SpeechRecognition.SrObj.start());
            Thread ui = new Thread(() => { SpeechRecognition.mainForm = new MainForm(); Application.Run(SpeechRecognition.mainForm); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Invoke needs a created handle, so the test waits until the window thread has made
            // one.
            while (SpeechRecognition.mainForm == null || !SpeechRecognition.mainForm.IsHandleCreated)
                Thread.Sleep(50);
            MainForm form = SpeechRecognition.mainForm;
            try
            {
                form.Invoke((MethodInvoker)delegate { ((Button)form.Controls["bStart"]).PerformClick(); });
                // In command mode only the third line is posted; the first two are dropped as
                // noise.
                microphone.lines.Add("えーと");
                microphone.lines.Add("hello there");
                microphone.lines.Add("お元気ですか");
                Assert.Equal("お元気ですか", speech.next().content);
                // An assertion that fails inside Invoke is rethrown on the test thread; the clicks
                // then switch to dictation, where any line is posted.
                form.Invoke((MethodInvoker)delegate
                {
                    Assert.Contains("お元気ですか", form.textBox1.Text);
                    ((Button)form.Controls["bStop"]).PerformClick();
                    ((RadioButton)form.Controls["rbDictation"]).Checked = true;
                    ((Button)form.Controls["bStart"]).PerformClick();
                });
                microphone.lines.Add("hello world");
                Assert.Equal("hello world", speech.next().content);
            }
            finally
            {
                // Closing the window ends Application.Run, so the thread can be joined before
                // stdin is restored.
                form.Invoke((MethodInvoker)form.Close);
                Assert.True(ui.Join(10000), "closing did not end the window");
                Console.SetIn(stdin);
                speech.plug.destroy();
            }
        }
    }
}
