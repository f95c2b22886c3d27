/*
 * Drives the sender's login, account, sub PC, agent-update and version screens inside the test
 * process, filling private controls and calling private handlers by name through Ui. Modal dialogs
 * are caught by Ui.WithDialogs. Steps that open further dialogs are queued with Later so they run
 * inside the dialog's own loop; any exception they throw is collected and the form closed, so the
 * test fails instead of hanging. Each test starts from a new run folder with the sender's two XML
 * files, and saved values are read back through a new XmlCtrl to show they reached the file.
 * Register is shared with ClientTests.
 */
extern alias sender;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using sender::ZenviNia;
using Xunit;

namespace Tests
{
    /// <summary>The sender's start, login and main window screens, through its own classes.</summary>
    public class SenderTests
    {
        const string Password = "Abcdef1!";
        readonly string dir;
        readonly LogCtrl log = new LogCtrl();
        readonly WordingCtrl words;
        readonly XmlCtrl xml;

        public SenderTests()
        {
            dir = NewSenderFolder();
            bool exist = true;
            words = new WordingCtrl(ref exist);
            words.SelectLanguage("Japanese");
            xml = new XmlCtrl();
            log.setLogLevel(xml);
        }

        internal static string NewSenderFolder()
        {
            // Both sender XML files are copied into a new folder, so each test starts from the
            // repository copies.
            return Ui.NewRunFolder(
                ("ZenviNia/data/RENVILOR_Sync.xml", @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_Sync.xml"),
                ("ZenviNia/data/RENVILOR_SubPC.xml", @"C:\Program Files (x86)\Lorvolin\renvilor_Sync\RENVILOR_SubPC.xml"));
        }

        void StoreAccount()
        {
            xml.SetLoginID("admin1");
            xml.SetLoginPassword(Password);
            // Saved to the file so that a new XmlCtrl or a LoginForm built later sees the account.
            xml.SaveXMLDoc();
        }

        /// <summary>Runs steps on a shown form once its dialog loop runs, so that the dialogs they open are handled too.</summary>
        static void Later(Form form, Action steps, List<Exception> errors)
        {
            // BeginInvoke only queues the steps; they run once the form's message loop processes
            // the queue, so dialogs they open nest inside it and reach WithDialogs too.
            form.BeginInvoke(new Action(() =>
            {
                try { steps(); }
                catch (Exception ex) { errors.Add(ex); form.Close(); }
            }));
        }

        internal static void Register(Form pcSetting, string method, string name, string address, string port)
        {
            // The port box is a TextBoxExt, unlike the other two; the handler named by method then
            // reads all three.
            Ui.Get<TextBox>(pcSetting, "pcNameTextBox").Text = name;
            Ui.Get<TextBox>(pcSetting, "hostNameTextBox").Text = address;
            Ui.Get<TextBoxExt>(pcSetting, "portNoTextBox").Text = port;
            Ui.Call(pcSetting, method, null, EventArgs.Empty);
        }

        static void Select(Form pcSetting, int row)
        {
            ListViewItem item = Ui.Get<ListView>(pcSetting, "pcListView").Items[row];
            // Both Focused and Selected are set, as a mouse click would set them, before the
            // change or remove handler runs.
            item.Focused = true;
            item.Selected = true;
        }

        [Fact]
        public void FirstStartAsksForTheAccountThenTheLoginOpensTheMainWindow()
        {
            var shown = new List<string>();
            var errors = new List<Exception>();
            // Main is private, so it is found by reflection on the sender assembly and invoked;
            // the call returns only after every form it shows has closed.
            Ui.WithDialogs(() => typeof(LoginForm).Assembly.GetType("ZenviNia.Program")
                               .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null), form =>
            {
                shown.Add(form.GetType().Name);
                Later(form, () =>
                {
                    // In a new folder the first form is EntryAppAccountForm, and the account
                    // entered there is the one typed into LoginForm next.
                    if (form is EntryAppAccountForm)
                    {
                        Ui.Get<TextBoxExtUserPass>(form, "txtUserName").Text = "admin1";
                        Ui.Get<TextBoxExtUserPass>(form, "txtNewPasswd").Text = Password;
                        Ui.Get<TextBoxExtUserPass>(form, "txtConfirmNewPasswd").Text = Password;
                        Ui.Call(form, "btnOK_Click", null, EventArgs.Empty);
                    }
                    else if (form is LoginForm)
                    {
                        Ui.Get<TextBoxExt>(form, "txtUserName").Text = "admin1";
                        Ui.Get<TextBoxExt>(form, "txtPassword").Text = Password;
                        Ui.Call(form, "btnOk_Click", null, EventArgs.Empty);
                    }
                    else
                    {
                        // Any other form, here MainDisplay, is closed at once so Main can return.
                        form.Close();
                    }
                }, errors);
            });
            Assert.Empty(errors);
            Assert.Equal(new[] { "EntryAppAccountForm", "LoginForm", "MainDisplay" }, shown);
            Assert.Equal(Password, new XmlCtrl().GetLoginPassword());
        }

        [Fact]
        public void WrongPasswordShowsLoginErrFormEachTimeAndItsResetClearsThePassword()
        {
            StoreAccount();
            using var login = new LoginForm("admin1", Password, log, words, xml);
            Ui.Get<TextBoxExt>(login, "txtUserName").Text = "admin1";
            Ui.Get<TextBoxExt>(login, "txtPassword").Text = "Wrong1!x";
            var counts = new List<int>();
            Ui.WithDialogs(() =>
            {
                // Three wrong logins in a row each show a LoginErrForm whose ErrorCount rises by
                // one.
                for (int i = 0; i < 3; i++) Ui.Call(login, "btnOk_Click", null, EventArgs.Empty);
            }, form =>
            {
                var error = (LoginErrForm)form;
                counts.Add(error.ErrorCount);
                // The delete check box is ticked only on the third error; the login form then
                // reports IsDeleteFile, ends with Cancel and the saved password is cleared.
                Ui.Get<CheckBox>(error, "chbDeleteFile").Checked = error.ErrorCount >= 3;
                error.Close();
            });

            Assert.Equal(new[] { 1, 2, 3 }, counts);
            Assert.True(login.IsDeleteFile);
            Assert.Equal(DialogResult.Cancel, login.DialogResult);
            Assert.Equal("", new XmlCtrl().GetLoginPassword());
        }

        [Fact]
        public void SubPCSettingAddsChangesAndRemovesAndTheMainWindowListsTheResult()
        {
            using var main = new MainDisplay(log, words, xml);
            var errors = new List<Exception>();
            Ui.WithDialogs(() => Ui.Call(main, "subPCSetMenu_Click", null, EventArgs.Empty), form =>
            {
                // The confirmation asked when a PC is removed is answered OK straight away.
                if (form is RemoveSubPC)
                {
                    form.DialogResult = DialogResult.OK;
                    return;
                }
                Later(form, () =>
                {
                    // Two PCs are added, row 0 is changed to PC1b at a new address and port, then
                    // row 1, PC2, is removed before the dialog is left.
                    Register(form, "addSettingButton_Click", "PC1", "127.0.0.2", "20000");
                    Register(form, "addSettingButton_Click", "PC2", "127.0.0.3", "20000");
                    Select(form, 0);
                    Register(form, "changeSettingButton_Click", "PC1b", "127.0.0.4", "20001");
                    Select(form, 1);
                    Ui.Call(form, "removeSettingButton_Click", null, EventArgs.Empty);
                    Ui.Call(form, "exitButton_Click", null, EventArgs.Empty);
                }, errors);
            });

            Assert.Empty(errors);
            // Only PC1b remains, both in the main window's list and in the saved file with the
            // changed address and port.
            Assert.Equal(new[] { "PC1b" }, Ui.Get<ListBox>(main, "subPCListBox").Items.Cast<string>());
            var saved = new XmlCtrl();
            Assert.Equal(1, saved.GetSubPCCount());
            saved.SetSubPCXml("PC1b");
            Assert.Equal("127.0.0.4", saved.GetSubPCIp());
            Assert.Equal(20001, saved.GetSubPCPort());
        }

        [Theory]
        [InlineData("PC_name_of_21_chars__", "127.0.0.3", "20000", 4000012)]
        [InlineData("PC/2", "127.0.0.3", "20000", 4000013)]
        [InlineData("PC1", "127.0.0.3", "20000", 4000014)]
        [InlineData("PC2", "127.0.0.300", "20000", 4000015)]
        [InlineData("PC2", "127.0.0.2", "20000", 4000016)]
        [InlineData("PC2", "127.0.0.12345678901", "20000", 4000015)]
        [InlineData("PC2", "", "20077", 4000015)]
        [InlineData("PC2", "127.0.0.3", "70000", 8000005)]
        [InlineData("PC2", "127.0.0.3", "123456789012", 8000005)]
        public void SubPCSettingRejectsBadInputWithItsMessage(string name, string address, string port, int messageId)
        {
            using var dialog = new PCSetting(log, words, xml);
            Register(dialog, "addSettingButton_Click", "PC1", "127.0.0.2", "20000");
            var messages = new List<string>();
            Ui.WithDialogs(() => Register(dialog, "addSettingButton_Click", name, address, port), form =>
            {
                messages.Add(Ui.Get<string>(form, "msgbox_text"));
                form.Close();
            });
            Assert.Equal(new[] { words.GetSentence(messageId) }, messages);
            // Exactly one message is shown and subPCCount stays at 1, so the bad entry was not
            // added.
            Assert.Equal(1, Ui.Get<int>(dialog, "subPCCount"));
        }

        [Fact]
        public void SubPCSettingTakesAHostNameThatResolves()
        {
            using var dialog = new PCSetting(log, words, xml);
            Assert.Equal(0, Ui.CountMessageBoxes(() => Register(dialog, "addSettingButton_Click", "PC1", "localhost", "20000")));
            // A resolvable name is accepted without a message, and the list's third column then
            // holds the host name DNS returns for localhost.
            Assert.Equal(Dns.GetHostEntry("localhost").HostName, Ui.Get<ListView>(dialog, "pcListView").Items[0].SubItems[2].Text);
        }

        [Fact]
        public void LeavingSubPCSettingWithUnsavedChangesAsksSettingCancelAndSavesNothing()
        {
            using var dialog = new PCSetting(log, words, xml);
            Register(dialog, "addSettingButton_Click", "PC1", "127.0.0.2", "20000");
            var shown = new List<Form>();
            // Cancelling with an unsaved added PC shows only SettingCancel; answering it OK still
            // leaves nothing saved.
            Ui.WithDialogs(() => Ui.Call(dialog, "cancelButton_Click", null, EventArgs.Empty), form =>
            {
                shown.Add(form);
                form.DialogResult = DialogResult.OK;
            });
            Assert.IsType<SettingCancel>(Assert.Single(shown));
            Assert.Equal(0, new XmlCtrl().GetSubPCCount());
        }

        [Fact]
        public void UserAndPasswordChangeChecksTheCurrentPasswordAndTheNextLoginTakesTheNewAccount()
        {
            StoreAccount();
            using var main = new MainDisplay(log, words, xml);
            var messages = new List<string>();
            var errors = new List<Exception>();
            Ui.WithDialogs(() => Ui.Call(main, "changePasswordMenu_Click", null, EventArgs.Empty), form =>
            {
                // Message boxes are recorded by their text and closed; only the account form gets
                // the queued steps.
                if (!(form is ChangeAppAccountForm))
                {
                    messages.Add(Ui.Get<string>(form, "msgbox_text"));
                    form.Close();
                    return;
                }
                Later(form, () =>
                {
                    Ui.Get<TextBoxExtUserPass>(form, "txtUserName").Text = "admin2";
                    Ui.Get<TextBoxExt>(form, "txtCurPasswd").Text = "Wrong1!x";
                    Ui.Get<TextBoxExtUserPass>(form, "txtNewPasswd").Text = "Newpass1!";
                    Ui.Get<TextBoxExtUserPass>(form, "txtConfirmNewPasswd").Text = "Newpass1!";
                    // The first OK has the wrong current password and shows one message; the
                    // second, with the right one, saves admin2 and Newpass1!.
                    Ui.Call(form, "btnOK_Click", null, EventArgs.Empty);
                    Ui.Get<TextBoxExt>(form, "txtCurPasswd").Text = Password;
                    Ui.Call(form, "btnOK_Click", null, EventArgs.Empty);
                }, errors);
            });

            Assert.Empty(errors);
            Assert.Equal(new[] { words.GetSentence(301000057) }, messages);
            var saved = new XmlCtrl();
            // The LoginForm is built from the file as read again, and must accept the new user and
            // password.
            using var login = new LoginForm(saved.GetLoginID(), saved.GetLoginPassword(), log, words, saved);
            Ui.Get<TextBoxExt>(login, "txtUserName").Text = "admin2";
            Ui.Get<TextBoxExt>(login, "txtPassword").Text = "Newpass1!";
            Ui.Call(login, "btnOk_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, login.DialogResult);
        }

        [Fact]
        public void AgentUpdateAsksUpdateConfirmationOnExecuteAndExitCloses()
        {
            using var main = new MainDisplay(log, words, xml);
            var shown = new List<string>();
            var errors = new List<Exception>();
            Ui.WithDialogs(() => Ui.Call(main, "agentUpdateMenu_Click", null, EventArgs.Empty), form =>
            {
                shown.Add(form.GetType().Name);
                // The update confirmation is answered OK at once, while agentAPLSetting gets the
                // queued clicks that open it and then close the window.
                if (form is updateConfirmation)
                {
                    form.DialogResult = DialogResult.OK;
                    return;
                }
                Later(form, () =>
                {
                    Ui.Call(form, "updateButton_Click", null, EventArgs.Empty);
                    Ui.Call(form, "exitButton_Click", null, EventArgs.Empty);
                }, errors);
            });
            Assert.Empty(errors);
            Assert.Equal(new[] { "agentAPLSetting", "updateConfirmation" }, shown);
        }

        /// <summary>Hands a TextBoxExt the keyboard's character messages and its copy request.</summary>
        class KeyBox : TextBoxExt
        {
            public void Type(string text)
            {
                foreach (char c in text)
                {
                    // Each character goes straight to WndProc as a character message with its code
                    // in wParam, the way typed keys arrive.
                    Message m = Message.Create(Handle, 0x0102, (IntPtr)c, IntPtr.Zero);
                    WndProc(ref m);
                }
            }

            /// <summary>
            /// Exposes TextBoxExt's protected copy handler to the tests.
            /// </summary>
            public void Copy() => OnCopy();
        }

        [Fact]
        public void TextBoxExtTakesSymbolsInAnyMode()
        {
            using var any = new KeyBox();
            // With no mode set, letters, a space, a hyphen and a dot are all kept.
            any.Type("a -.");
            Assert.Equal("a -.", any.Text);
        }

        [Fact]
        public void TextBoxExtCopiesNothingFromAPasswordBox()
        {
            // The clipboard is set first, so an unchanged "before" proves nothing was copied from
            // the password box.
            Clipboard.SetText("before");
            using var box = new KeyBox { UseSystemPasswordChar = true, Text = Password };
            box.SelectAll();
            box.Copy();
            Assert.Equal("before", Clipboard.GetText());
        }

        [Fact]
        public void DeviceAccessNamesTakeLettersDigitsAndTheSymbolSetOnly()
        {
            var check = new CheckParam();
            // The check is private and called by name; user01 passes, while the string with ü and
            // ! fails.
            Assert.True((bool)Ui.Call(check, "CheckDeviceAccessUserName", "user01"));
            Assert.False((bool)Ui.Call(check, "CheckDeviceAccessUserName", "\u00fcser!"));
        }

        [Fact]
        public void HelpVersionShowsTheVersionWindow()
        {
            using var main = new MainDisplay(log, words, xml);
            var shown = new List<Form>();
            Ui.WithDialogs(() => Ui.Call(main, "versionMenu_Click", null, EventArgs.Empty), form =>
            {
                shown.Add(form);
                form.Close();
            });
            // Exactly one dialog is shown, and it is the VersionWindow.
            Assert.IsType<VersionWindow>(Assert.Single(shown));
        }
    }
}
