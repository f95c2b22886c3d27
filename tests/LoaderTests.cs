/*
 * Runs LoadDBExec and the ASDBUpdateExecLib wrapper from the test output folder and checks their
 * exit codes and the ASDB.dat they write there: 0 with the data copied byte for byte, 1 for a
 * missing file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Lorvolin.Bus.Asx.Logic.ASDBUpdateLib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because the last test
    /// changes the process-wide current directory.
    /// </summary>
    [Collection("WorkingDirectory")]
    public class LoaderTests
    {
        static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;

        static int RunLoadDBExec(string argument)
        {
            var info = new ProcessStartInfo(Path.Combine(BinDir, "LoadDBExec"), argument)
            {
                UseShellExecute = false,
                WorkingDirectory = BinDir,
            };
            using (var process = Process.Start(info))
            {
                // Waits for the program to end so both its exit code and ASDB.dat can be read.
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void LoadDBExecLoadsTheDataFileIntoTheDatabase()
        {
            string dataFile = Path.Combine(BinDir, "loader-data.bin");
            byte[] data = { 1, 2, 3, 250 };
            File.WriteAllBytes(dataFile, data);

            Assert.Equal(0, RunLoadDBExec(dataFile));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(BinDir, "ASDB.dat")));
        }

        [Fact]
        public void LoadDBExecOnAMissingFileExitsNonZero()
        {
            Assert.Equal(1, RunLoadDBExec(Path.Combine(BinDir, "no-such-file.bin")));
        }

        [Fact]
        public void ASDBUpdateExecReturnsLoadDBExecsExitCode()
        {
            Environment.CurrentDirectory = BinDir;
            string dataFile = Path.Combine(BinDir, "lib-data.bin");
            File.WriteAllBytes(dataFile, new byte[] { 9, 8, 7 });

            Assert.Equal(0, new ASDBUpdateExecLib().ASDBUpdateExec(dataFile));
            Assert.Equal(new byte[] { 9, 8, 7 }, File.ReadAllBytes(Path.Combine(BinDir, "ASDB.dat")));
            Assert.Equal(1, new ASDBUpdateExecLib().ASDBUpdateExec(Path.Combine(BinDir, "missing.bin")));
            // A file name containing a space checks that the path still reaches LoadDBExec as one
            // argument.
            File.WriteAllBytes(Path.Combine(BinDir, "lib data.bin"), new byte[] { 6 });
            Assert.Equal(0, new ASDBUpdateExecLib().ASDBUpdateExec(Path.Combine(BinDir, "lib data.bin")));
            Assert.Equal(new byte[] { 6 }, File.ReadAllBytes(Path.Combine(BinDir, "ASDB.dat")));
        }
    }
}
