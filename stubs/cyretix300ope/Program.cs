// Stand-in for the host application cyretix300ope (the product's operation program), which can't be
// had. It does nothing but serve the remote object the agent calls over IPC, at
// ipc://cyretixRemote/cyretixMessage, until StopProcess ends it.
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;

namespace Lorvolin.Bus.Asx.Gui.CyretixRemoteObject
{
    static class Program
    {
        static void Main()
        {
            ChannelServices.RegisterChannel(new IpcServerChannel("cyretixRemote"), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(CyretixRemoteObject), "cyretixMessage", WellKnownObjectMode.Singleton);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
