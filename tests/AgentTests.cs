/*
 * Checks the agent's own forms and start-up against a new run folder holding the agent XML,
 * filling private controls and calling private handlers by name through Ui. StartMainWindow and
 * Stop are shared with the other agent test classes. The first points the agent at loopback and a
 * free port before the window is built; the second shuts the server thread and the tray icon down
 * in the order the test host needs. Saved values are mostly checked through a new XmlCtrl, so a
 * test shows they reached the file and not only the instance it changed.
 */
extern alias agent;
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using agent::RENVILOR_DB_Receive;
using agent::ZenviNia;
using Xunit;

namespace Tests
{
    /// <summary>The agent's start and tray menu jobs, through its own classes.</summary>
    public class AgentTests : IDisposable
    {
        readonly string dir;
        readonly LogCtrl log = new LogCtrl();
        readonly WordingCtrl words;
        readonly XmlCtrl xml;

        public AgentTests()
        {
            dir = Ui.NewRunFolder(("RENVILOR_DB_Receive/data/RENVILOR_Agent.xml", @"C:\Program Files (x86)\Lorvolin\RENVILOR_Agent\RENVILOR_Agent.xml"));
            bool exist = true;
            words = new WordingCtrl(ref exist);
            words.SelectLanguage("Japanese");
            xml = new XmlCtrl();
            log.setLogLevel(xml);
        }

        public void Dispose()
        {
            Ui.UnregisterChannels();
        }

        internal static MainWindow StartMainWindow(LogCtrl log, WordingCtrl words, XmlCtrl xml)
        {
            // The static address, the master IP and the port are all set before MainWindow is
            // built, so its server listens on loopback at a port that was free a moment before.
            Program.MyIPAddr_IPAddress = IPAddress.Loopback;
            xml.SetMasterIp("127.0.0.1");
            xml.SetMasterPort(FreePort());
            return new MainWindow(log, words, xml);
        }

        internal static void Stop(MainWindow window)
        {
            Server server = Ui.Get<Server>(window, "server");
            // Let the server thread finish its connection and leave its loop itself before CloseServer
            // aborts it: an abort that meets its log write leaves two message boxes open, and under
            // Mono one that meets the thread as it ends crashes the test host.
            Ui.Set(server, "serverStopReq", true);
            Ui.Get<System.Threading.Thread>(server, "threadServer").Join(5000);
            server.CloseServer();
            // Under Mono a tray icon still shown is hidden again by its finalizer, which hangs the
            // test host when it unloads.
            Ui.Get<NotifyIcon>(window, "dbRecNotifyIcon").Visible = false;
            window.Dispose();
        }

        internal static int FreePort()
        {
            // Binding to port 0 lets the system pick an unused port; the listener is stopped again
            // at once so the agent can bind that number itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void FirstStartTheShippedPasswordIsEmptySoTheAccountEntryIsAsked()
        {
            Assert.NotEqual("", xml.GetLoginSrcPassword());
            Assert.Equal("", xml.GetLoginPassword());
        }

        [Fact]
        public void AccountEntryKeepsOkOffUntilBothPasswordsMatchThenStoresTheAccount()
        {
            var form = new EntryAppAccountForm(log, words, xml);
            // OK follows the text boxes: it stays off while the confirmation differs by one
            // character and turns on once both match.
            Ui.Get<TextBoxExtUserPass>(form, "txtUserName").Text = "admin1";
            Ui.Get<TextBoxExtUserPass>(form, "txtNewPasswd").Text = "Abcdef1!";
            Ui.Get<TextBoxExtUserPass>(form, "txtConfirmNewPasswd").Text = "Abcdef1?";
            Button ok = Ui.Get<Button>(form, "btnOK");
            Assert.False(ok.Enabled);

            Ui.Get<TextBoxExtUserPass>(form, "txtConfirmNewPasswd").Text = "Abcdef1!";
            Assert.True(ok.Enabled);
            Ui.Call(form, "btnOK_Click", ok, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, form.DialogResult);
            // A new XmlCtrl reads the file again, so these checks show that OK saved the account
            // rather than only changing this instance.
            Assert.Equal("admin1", new XmlCtrl().GetLoginID());
            Assert.Equal("Abcdef1!", new XmlCtrl().GetLoginPassword());
        }

        [Fact]
        public void AccountEntryRejectsAPasswordWithoutThreeCharacterTypes()
        {
            var form = new EntryAppAccountForm(log, words, xml);
            Ui.Get<TextBoxExtUserPass>(form, "txtUserName").Text = "admin1";
            // This password has lower-case letters and a digit only, two kinds of character, so
            // even with a matching confirmation OK stays off.
            Ui.Get<TextBoxExtUserPass>(form, "txtNewPasswd").Text = "abcdefgh1";
            Ui.Get<TextBoxExtUserPass>(form, "txtConfirmNewPasswd").Text = "abcdefgh1";
            Assert.False(Ui.Get<Button>(form, "btnOK").Enabled);
        }

        [Fact]
        public void MainWindowListensOnTheCardAddressAtTheXmlPort()
        {
            MainWindow window = StartMainWindow(log, words, xml);
            try
            {
                using (var client = new TcpClient())
                {
                    // The connect succeeds only if the server listens at the XML port, and the log
                    // must then hold sentence 8000007.
                    client.Connect(IPAddress.Loopback, xml.GetMasterPort());
                }
                Assert.Contains(words.GetSentence(8000007), Ui.Log(dir));
            }
            finally
            {
                Stop(window);
            }
        }

        static PortChange PortDialog(LogCtrl log, WordingCtrl words, XmlCtrl xml, string text)
        {
            var dialog = new PortChange(log, words, xml, xml.GetMasterPort());
            TextBox box = Ui.Get<TextBox>(dialog, "portNoTextBox");
            box.Text = text;
            // Setting Text from code leaves TextBox.Modified false, so it is set as a user edit
            // would set it.
            box.Modified = true;
            return dialog;
        }

        [Fact]
        public void PortSettingSavesTheNewPortAndTheServerMovesToIt()
        {
            MainWindow window = StartMainWindow(log, words, xml);
            int newPort = FreePort();
            try
            {
                // WithDialogs runs the menu handler and hands the port dialog it opens to the
                // callback, which enters the new port and clicks Set.
                Ui.WithDialogs(() => Ui.Call(window, "portSettingToolStripMenuItem_Click", null, EventArgs.Empty), form =>
                {
                    TextBox box = Ui.Get<TextBox>(form, "portNoTextBox");
                    box.Text = newPort.ToString();
                    box.Modified = true;
                    Ui.Get<Button>(form, "portSetButton").PerformClick();
                });
                Assert.Equal(newPort, new XmlCtrl().GetMasterPort());

                // One timer tick runs before the connect, which expects the server to be listening
                // on the new port by then.
                Ui.Call(window, "dbUpdateTimer_Tick", null, EventArgs.Empty);
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, newPort);
                }
            }
            finally
            {
                Stop(window);
            }
        }

        /// <summary>
        /// 70000 is above the largest TCP port, 65535, and abc is not a number; each must show one
        /// message box with its own sentence and leave portNo at the old value.
        /// </summary>
        [Theory]
        [InlineData("abc", 8000006)]
        [InlineData("70000", 8000005)]
        public void PortSettingRejectsABadPortWithItsMessageAndKeepsTheOldOne(string text, int messageId)
        {
            int oldPort = xml.GetMasterPort();
            PortChange dialog = PortDialog(log, words, xml, text);

            Assert.Equal(1, Ui.CountMessageBoxes(() => Ui.Call(dialog, "portSetButton_Click", null, EventArgs.Empty)));
            Assert.Equal(oldPort, dialog.portNo);
            Assert.Contains(words.GetSentence(messageId), Ui.Log(dir));
        }

        [Fact]
        public void PasswordChangeChecksTheCurrentPasswordThenStoresTheNewOne()
        {
            xml.SetLoginPassword("Abcdef1!");
            var form = new ChangeAppAccountForm(ChangeAppAccountForm.DisplayStyle.ChangePassword, xml.GetLoginPassword(), log, words, xml);
            // The new passwords match and OK is enabled, so only the current password is wrong; it
            // must show one message box and leave the form open.
            Ui.Get<TextBoxExt>(form, "txtCurPasswd").Text = "Wrong1!x";
            Ui.Get<TextBoxExtUserPass>(form, "txtNewPasswd").Text = "Newpass1!";
            Ui.Get<TextBoxExtUserPass>(form, "txtConfirmNewPasswd").Text = "Newpass1!";
            Button ok = Ui.Get<Button>(form, "btnOK");
            Assert.True(ok.Enabled);

            Assert.Equal(1, Ui.CountMessageBoxes(() => Ui.Call(form, "btnOK_Click", ok, EventArgs.Empty)));
            Assert.NotEqual(DialogResult.OK, form.DialogResult);

            // With the right current password, the same form accepts the change and saves the new
            // password.
            Ui.Get<TextBoxExt>(form, "txtCurPasswd").Text = "Abcdef1!";
            Ui.Call(form, "btnOK_Click", ok, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("Newpass1!", new XmlCtrl().GetLoginPassword());
        }

        [Fact]
        public void NicSelectionSavesTheChosenCard()
        {
            MainWindow window = StartMainWindow(log, words, xml);
            try
            {
                // OK is pressed on whatever card the dialog offers first; the checks compare the
                // saved card number, name and master IP with the static values Program then holds.
                Ui.WithDialogs(() => Ui.Call(window, "nicSelectToolStripMenuItem_Click", null, EventArgs.Empty),
                    form => Ui.Get<Button>(form, "btnOK").PerformClick());

                var saved = new XmlCtrl();
                string no = "", name = "";
                saved.GetXmlText2("MainPCInfo/NicNo", ref no);
                saved.GetXmlText2("MainPCInfo/NicName", ref name);
                Assert.Equal(Program.NicName, name);
                Assert.Equal(Program.NicNo.ToString(), no);
                Assert.Equal(Program.MyIPAddr_IPAddress.ToString(), saved.GetMasterIp());
            }
            finally
            {
                Stop(window);
            }
        }

        [Fact]
        public void VersionWindowShowsAndClosesWithOk()
        {
            var window = new VersionWindow(words, xml);
            DialogResult result = DialogResult.None;
            // The dialog is closed through its accept button, and ShowDialog must then return OK.
            Ui.WithDialogs(() => result = window.ShowDialog(), form => ((Button)form.AcceptButton).PerformClick());
            Assert.Equal(DialogResult.OK, result);
        }
    }
}
