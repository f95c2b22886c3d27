extern alias agent;
extern alias sender;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using sender::ZenviNia;
using Xunit;
using AgentXmlCtrl = agent::RENVILOR_DB_Receive.XmlCtrl;

namespace Tests
{
    /// <summary>The sender's main window talking to the agent's Server through Client on 127.0.0.1.</summary>
    public class ClientTests : IDisposable
    {
        const string Password = "Abcdef1!";
        readonly string dir;
        readonly AgentXmlCtrl agentXml;
        readonly agent::RENVILOR_DB_Receive.MainWindow agentWindow;
        readonly WordingCtrl words;
        readonly XmlCtrl xml;
        readonly MainDisplay main;

        public ClientTests()
        {
            dir = Ui.NewRunFolder(
                ("RENVILOR_DB_Receive/data/RENVILOR_Agent.xml", @"C:\Program Files (x86)\Lorvolin\RENVILOR_Agent\RENVILOR_Agent.xml"),
                ("ZenviNia/data/RENVILOR_Sync.xml", @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_Sync.xml"),
                ("ZenviNia/data/RENVILOR_SubPC.xml", @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_SubPC.xml"));
            bool exist = true;
            var agentWords = new agent::ZenviNia.WordingCtrl(ref exist);
            agentWords.SelectLanguage("Japanese");
            agentXml = new AgentXmlCtrl();
            agentXml.SetLoginPassword(Password);
            agentWindow = AgentTests.StartMainWindow(new agent::ZenviNia.LogCtrl(), agentWords, agentXml);
            // only the agent's Server answers here; its update timer would apply the package in this process
            Ui.Get<Timer>(agentWindow, "dbUpdateTimer").Stop();

            var log = new LogCtrl();
            words = new WordingCtrl(ref exist);
            words.SelectLanguage("Japanese");
            xml = new XmlCtrl();
            xml.SetLoginPassword(Password);
            // The password is saved before PCSetting opens, and the file is read again after it
            // exits, so this instance holds the AGENT1 entry that PCSetting registered.
            xml.SaveXMLDoc();
            Program.MyIPAddr_IPAddress = IPAddress.Loopback;
            using (var setting = new PCSetting(log, words, xml))
            {
                SenderTests.Register(setting, "addSettingButton_Click", "AGENT1", "127.0.0.1", agentXml.GetMasterPort().ToString());
                Ui.Call(setting, "exitButton_Click", null, EventArgs.Empty);
            }
            xml.ReadXMLFile1();
            main = new MainDisplay(log, words, xml);
            // Selecting the first entry makes AGENT1 the target of the buttons the tests press.
            Ui.Get<ListBox>(main, "subPCListBox").SelectedIndex = 0;
        }

        public void Dispose()
        {
            main.Dispose();
            AgentTests.Stop(agentWindow);
            Ui.UnregisterChannels();
        }

        string StoredResult()
        {
            // A new XmlCtrl reads the saved file, so the result checked is the one the sender
            // stored, not one held in memory.
            var saved = new XmlCtrl();
            saved.SetSubPCXml("AGENT1");
            return saved.GetSubPCSettingResult();
        }

        List<string> Sync(string file)
        {
            Ui.Get<TextBox>(main, "bakFileTextBox").Text = file;
            var shown = new List<string>();
            Ui.WithDialogs(() => Ui.Call(main, "settingSyncButton_Click", null, EventArgs.Empty), form =>
            {
                // Each dialog is recorded, as confirmation for updateConfirmation or else by its
                // message text, and answered OK so the sync goes on.
                shown.Add(form is updateConfirmation ? "confirmation" : Ui.Get<string>(form, "msgbox_text"));
                form.DialogResult = DialogResult.OK;
            });
            return shown;
        }

        [Fact]
        public void StatusReceiveShowsAndStoresTheAgentsState()
        {
            Ui.Call(main, "statusRecButton_Click", null, EventArgs.Empty);

            var saved = new XmlCtrl();
            saved.SetSubPCXml("AGENT1");
            Assert.Equal("0001", saved.GetSubPCSettingResult());
            Assert.Equal("127.0.0.1", saved.GetSubPCSettingIP());
            Assert.Equal(0x0010, saved.GetSubPCStatus() & 0x0010);   // the agent flags a status request (statusReq1)
            Assert.Equal("0001", Ui.Get<Label[]>(main, "stateLabels")[3].Text);
        }

        [Fact]
        public void SettingSyncSendsThePackageAfterTheConfirmationAndStoresTheAgentsResult()
        {
            string package = Path.Combine(dir, "dbdata.bak");
            File.WriteAllBytes(package, Protocol.Package(System.Text.Encoding.UTF8.GetBytes("database contents")));

            // The only dialog is the confirmation, and both the sender's stored result and the
            // agent's master result read 0011.
            Assert.Equal(new[] { "confirmation" }, Sync(package));
            Assert.Equal("0011", StoredResult());
            Assert.Equal("0011", agentXml.GetMasterSettingResult());
        }

        [Fact]
        public void SettingSyncWithAnotherPasswordIsRefusedWith5016()
        {
            string package = Path.Combine(dir, "dbdata.bak");
            File.WriteAllBytes(package, Protocol.Package(new byte[] { 1 }));
            // Only the sender's copy of the password changes, so the agent refuses the login and
            // the sender stores 5016.
            xml.SetLoginPassword("Other1!x");

            Sync(package);
            Assert.Equal("5016", StoredResult());
        }

        [Fact]
        public void ClientClosesBeforeItConnectsAndEndsWithAnErrorWhenTheFileIsGone()
        {
            Byte[] response1 = { 3 }, response2 = new Byte[1];
            var client = new Client(new LogCtrl(), words, xml, IPAddress.Loopback, agentXml.GetMasterPort(), ref response1, ref response2);
            // CloseClient on a client that was never started returns true.
            Assert.True(client.CloseClient());

            client.StartClient(ref response1, ref response2, Path.Combine(dir, "gone.bak"), "");
            // execStatus is polled for up to 30 seconds until it turns false; a missing file must
            // then leave responseError set.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (client.execStatus && DateTime.Now < end) System.Threading.Thread.Sleep(50);
            Assert.False(client.execStatus);
            Assert.True(client.responseError);
        }

        [Fact]
        public void SettingSyncWithoutASubPCOrAFileGivesItsMessageAndSendsNothing()
        {
            // An empty path, a missing file and no selected sub PC each give exactly one message
            // and store no result; the first two messages end with a space and the path.
            Assert.Equal(new[] { words.GetSentence(5000008) + " " }, Sync(""));
            string missing = Path.Combine(dir, "missing.bak");
            Assert.Equal(new[] { words.GetSentence(5000007) + " " + missing }, Sync(missing));
            Ui.Get<ListBox>(main, "subPCListBox").SelectedIndex = -1;
            Assert.Equal(new[] { words.GetSentence(3000050) }, Sync(missing));
            Assert.Equal("", StoredResult());
        }
    }
}
