using System;
using System.Diagnostics;

namespace Lorvolin.Bus.Asx.Logic.ASDBUpdateLib
{
    public class ASDBUpdateExecLib
    {
        public int ASDBUpdateExec(string fpath)
        {
            ProcessStartInfo procinfo = new ProcessStartInfo();
            procinfo.FileName = "LoadDBExec";
            // The path is quoted, so spaces stay within one argument.
            // Mono parses the argument string like a shell, where a backslash escapes the next character.
            procinfo.Arguments = "\"" + (Type.GetType("Mono.Runtime") != null ? fpath.Replace("\\", "\\\\") : fpath) + "\"";
            procinfo.CreateNoWindow = true;
            // UseShellExecute false makes the tool resolve from the working directory or PATH, and
            // CreateNoWindow only takes effect in this mode.
            procinfo.UseShellExecute = false;
            using (Process proc = Process.Start(procinfo))
            {
                // Blocks until the tool exits; ExitCode is only readable after exit.
                proc.WaitForExit();
                return proc.ExitCode;
            }
        }
    }
}
