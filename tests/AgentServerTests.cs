/*
 * Runs the agent's MainWindow in the test process on a free loopback port and plays the sender's
 * side against it through Protocol, checking the raw replies to status, password and package
 * commands. Each test gets a new run folder holding the agent XML and a copy of the cyretix300ope
 * program. That folder is set as the master application directory, together with the shared
 * password, before the window starts. Tests that need a package applied drive the update timer by
 * hand through TickUntil, then check the stored setting result, ASDB.dat and the host processes.
 * Dispose stops the server and kills any host or device-setting process left running.
 */
extern alias agent;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using agent::RENVILOR_DB_Receive;
using agent::ZenviNia;
using Xunit;

namespace Tests
{
    /// <summary>The agent's Server answering the sender, and MainWindow applying a received package.</summary>
    public class AgentServerTests : IDisposable
    {
        const string Password = "Abcdef1!";
        readonly string dir;
        readonly LogCtrl log = new LogCtrl();
        readonly WordingCtrl words;
        readonly XmlCtrl xml;
        readonly MainWindow window;
        readonly int port;

        public AgentServerTests()
        {
            // The returned folder becomes the master application directory below, so the host
            // program and the files the agent writes all land in it.
            dir = Ui.NewRunFolder(("RENVILOR_DB_Receive/data/RENVILOR_Agent.xml", @"C:\Program Files (x86)\Lorvolin\RENVILOR_Agent\RENVILOR_Agent.xml"));
            File.Copy(Path.Combine(Ui.Root, "stubs", "cyretix300ope", "bin", "Debug", "net48", "bundle", "cyretix300ope.exe"), Path.Combine(dir, "cyretix300ope.exe"));
            bool exist = true;
            words = new WordingCtrl(ref exist);
            words.SelectLanguage("Japanese");
            xml = new XmlCtrl();
            log.setLogLevel(xml);
            xml.SetLoginPassword(Password);
            xml.SetMasterAplDirrctory(dir);
            xml.SetXmlText("MainPCInfo/UpdateDelay", "1");
            window = AgentTests.StartMainWindow(log, words, xml);
            // Read only after StartMainWindow, which writes a new free port into the XML; reading
            // it earlier would give the previous value.
            port = xml.GetMasterPort();
        }

        public void Dispose()
        {
            AgentTests.Stop(window);
            KillHostAndDeviceSettingProgram();
            Ui.UnregisterChannels();
        }

        static void KillHostAndDeviceSettingProgram()
        {
            foreach (string name in new[] { "cyretix300ope", "cyretix300set" })
            {
                // Kills every process with these names, including any left over from earlier
                // tests, so a check for a running host sees only processes this test started.
                foreach (Process process in Process.GetProcessesByName(name)) process.Kill();
            }
        }

        /// <summary>
        /// Encrypts with the agent's key and the sender IV, the form in which Command2 carries the
        /// password.
        /// </summary>
        string Cipher(string password) => Protocol.PasswordCipher(password, XmlCtrl.AES_KEY, XmlCtrl.AES_IV_SENDER);

        void StartProcess(string file, string arguments)
        {
            Process.Start(new ProcessStartInfo(file, arguments) { WorkingDirectory = dir, UseShellExecute = false });
        }

        void StartHost()
        {
            KillHostAndDeviceSettingProgram();
            StartProcess(Path.Combine(dir, "cyretix300ope.exe"), "");
            // Waits two seconds so the host is already running when the test goes on to send a
            // package.
            Thread.Sleep(2000);
        }

        void TickUntil(Func<bool> done)
        {
            // Polls for up to 60 seconds, calling the update timer's Tick handler directly every
            // 100 ms because no message loop runs the timer here; on timeout the assertion reports
            // the last stored setting result.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out at result " + xml.GetMasterSettingResult());
                Ui.Call(window, "dbUpdateTimer_Tick", null, EventArgs.Empty);
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void StatusCommandAnswersWithThe45ByteStatus()
        {
            byte[] response = Protocol.Send(port, Protocol.Command1());

            Assert.Equal(45, response.Length);
            Assert.Equal(2, response[0]);
            Assert.Equal("0001", Protocol.Result(response));
            Assert.Equal(new byte[] { 127, 0, 0, 1 }, new ArraySegment<byte>(response, 27, 4));
            Assert.Equal("0000000000", System.Text.Encoding.UTF8.GetString(response, 35, 10));
        }

        [Fact]
        public void PasswordCommandAcceptsTheAgentsPasswordAndRejectsAnother()
        {
            Assert.Equal("0001", Protocol.Result(Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher(Password)))));

            byte[] response = Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher("Other1!x")));
            // A refused password gets lead byte 4 and result 5016, and the agent logs the matching
            // sentence.
            Assert.Equal(4, response[0]);
            Assert.Equal("5016", Protocol.Result(response));
            Assert.Contains(words.GetSentence(8000026), Ui.Log(dir));
            // the refused login leaves no address that a package could then claim
            Assert.Equal("5003", Protocol.Result(Protocol.Send(port, Protocol.Command3("dbdata", Protocol.Package(new byte[] { 1 }), "127.0.0.1"))));
        }

        [Fact]
        public void APackageOnTheSameConnectionAsThePasswordIsAnsweredAfterAnEarlierSession()
        {
            // A status-only connection is opened and closed first, so the password and package
            // below arrive in a second session.
            Protocol.Send(port, Protocol.Command1());

            // Both lines go on one connection, and Send returns only the reply to the last one,
            // the package.
            byte[] response = Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher(Password)), Protocol.Command3("dbdata", Protocol.Package(new byte[] { 1 }), "127.0.0.1"));
            Assert.Equal(6, response[0]);
            Assert.Equal("0011", Protocol.Result(response));
        }

        [Fact]
        public void AFileNameWithADirectoryPartIsWrittenInsideTheDownloadFolder()
        {
            Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher(Password)));

            Assert.Equal("0011", Protocol.Result(Protocol.Send(port, Protocol.Command3("sub/dbdata", Protocol.Package(new byte[] { 1 }), "127.0.0.1"))));
            // The expected path has no sub part: the directory in the sent name is dropped and
            // dbdata lands directly in the download folder under the parent download folder.
            Assert.True(File.Exists(Path.Combine(dir, xml.GetMasterParentDLDirectoryName() + "\\" + xml.GetMasterDLDirectoryName() + "\\dbdata")));
        }

        [Fact]
        public void MalformedCommandsAndAPackageBeforeAnyPasswordLeaveTheServerAnswering()
        {
            byte[] data = { 1 };
            // Without an accepted password the package gets 5003; the next two lines get no reply
            // at all, one being a single field and one carrying a one-byte MD5.
            Assert.Equal("5003", Protocol.Result(Protocol.Send(port, Protocol.Command3("dbdata", Protocol.Package(data), "127.0.0.1"))));
            Assert.Empty(Protocol.Send(port, "BQ=="));
            Assert.Empty(Protocol.Send(port, Protocol.Command3("dbdata", data, "127.0.0.1", new[] { Protocol.Md5(data)[0] })));
            // A linger time of zero makes disposing the client reset the connection after one raw
            // byte with no line end, and the sleeps give the server time to handle it.
            using (var client = new TcpClient { LingerState = new LingerOption(true, 0) })
            {
                client.Connect(IPAddress.Loopback, port);
                client.GetStream().Write(data, 0, 1);
                Thread.Sleep(200);
            }
            Thread.Sleep(200);

            // A full 45-byte status reply shows the server loop survived all the inputs above.
            Assert.Equal(45, Protocol.Send(port, Protocol.Command1()).Length);
        }

        [Fact]
        public void AValidPackageIsAppliedThroughLoadDBExecAndTheHostRunsAgain()
        {
            // The host is started first, so the final check that a cyretix300ope process is
            // running shows it was brought back after the update.
            StartHost();
            byte[] data = System.Text.Encoding.UTF8.GetBytes("database contents");
            Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher(Password)));

            byte[] response = Protocol.Send(port, Protocol.Command3("dbdata", Protocol.Package(data), "127.0.0.1"));
            Assert.Equal(6, response[0]);
            Assert.Equal("0011", Protocol.Result(response));

            // 0011 only means the package was received; the load into ASDB.dat comes on the
            // following timer ticks, which end with 0012.
            TickUntil(() => xml.GetMasterSettingResult() == "0012");
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "ASDB.dat")));
            Assert.NotEqual("", xml.GetMasterSuccessDate());
            Assert.NotEmpty(Process.GetProcessesByName("cyretix300ope"));
        }

        [Fact]
        public void ATwoFileSetWithNoUpdateDelayIsLoadedAndItsCsvFileCopied()
        {
            StartHost();
            // With UpdateDelay at 0 and a CSV source and destination set, the second file of the
            // two-file package must end up copied into csvdest.
            xml.SetXmlText("MainPCInfo/UpdateDelay", "0");
            xml.SetXmlText("MainPCInfo/UpdateCsvSourceFile", "gtdb_csv.csv");
            xml.SetXmlText("MainPCInfo/UpdateCsvDestinationDirectory", "csvdest");
            byte[] csv = System.Text.Encoding.UTF8.GetBytes("a,b\n");
            Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher(Password)));

            Assert.Equal("0011", Protocol.Result(Protocol.Send(port, Protocol.Command3("dbdata", Protocol.Package(new byte[] { 1 }), "127.0.0.1", null, csv))));
            TickUntil(() => xml.GetMasterSettingResult() == "0012");
            Assert.Equal(csv, File.ReadAllBytes(Path.Combine(dir, "csvdest\\gtdb_csv.csv")));
        }

        [Fact]
        public void APackageWithAWrongMd5IsRefused()
        {
            byte[] package = Protocol.Package(new byte[] { 1, 2, 3 });
            Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher(Password)));

            // The MD5 of other data replaces the package's own, so the check fails and the package
            // is refused with 5003, as one sent before login is.
            byte[] response = Protocol.Send(port, Protocol.Command3("dbdata", package, "127.0.0.1", Protocol.Md5(new byte[] { 9 })));
            Assert.Equal("5003", Protocol.Result(response));
        }

        [Fact]
        public void ARunningDeviceSettingProgramStopsTheUpdateWith5007()
        {
            StartHost();
            // A copy of the sleep binary run as cyretix300set gives a process by that name for 60
            // seconds; it must stop the update at 5007 before any ASDB.dat is written.
            File.Copy("/bin/sleep", Path.Combine(dir, "cyretix300set"));
            StartProcess(Path.Combine(dir, "cyretix300set"), "60");
            Protocol.Send(port, Protocol.Command2("127.0.0.1", Cipher(Password)));
            Protocol.Send(port, Protocol.Command3("dbdata", Protocol.Package(new byte[] { 1 }), "127.0.0.1"));

            TickUntil(() => xml.GetMasterSettingResult() == "5007");
            Assert.False(File.Exists(Path.Combine(dir, "ASDB.dat")));
        }
    }
}
