// Stand-in for the remote object of the host application cyretix300ope, which can't be had.
// The agent reaches it over IPC at ipc://cyretixRemote/cyretixMessage; the host stand-in serves it.
using System;
using System.Diagnostics;
using System.Threading;

namespace Lorvolin.Bus.Asx.Gui.CyretixRemoteObject
{
    public class CyretixRemoteObject : MarshalByRefObject
    {
        /// <summary>The device setting program, whose running blocks a database update.</summary>
        public const string DeviceSettingProgram = "cyretix300set";

        /// <summary>1 while a device setting program process is running, 0 otherwise.</summary>
        public int CheckProcess()
        {
            return Process.GetProcessesByName(DeviceSettingProgram).Length != 0 ? 1 : 0;
        }

        /// <summary>Ends the host application once this answer is sent: 0, or 1 when it can't.</summary>
        public int StopProcess()
        {
            try
            {
                new Thread(() => { Thread.Sleep(500); Environment.Exit(0); }) { IsBackground = true }.Start();
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }
    }
}
