using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace TouchKeyboard
{
    /// <summary>
    /// The object a running keyboard shares over IPC: a second start calls RiseOnMessage, which
    /// raises OnMessage in the running one (on a remoting thread).
    /// </summary>
    public class IPCRemoteObject : MarshalByRefObject
    {
        public delegate void MessageEventHandler(string message);

        public event MessageEventHandler OnMessage;

        public void RiseOnMessage(string message)
        {
            if (OnMessage != null) OnMessage(message);
        }

        public override object InitializeLifetimeService()
        {
            // Lives as long as the keyboard.
            return null;
        }
    }

    /// <summary>
    /// The running keyboard's side: shares one IPCRemoteObject under the port name.
    /// </summary>
    public class IPCServer
    {
        public const string PortName = "TouchKeyboard";
        public const string ObjectName = "message";

        public IPCRemoteObject RemoteObject = new IPCRemoteObject();

        public IPCServer()
        {
            ChannelServices.RegisterChannel(new IpcServerChannel(PortName + "Server", PortName), false);
            RemotingServices.Marshal(RemoteObject, ObjectName, typeof(IPCRemoteObject));
        }
    }

    /// <summary>
    /// A second start's side: a proxy of the running keyboard's IPCRemoteObject.
    /// </summary>
    public class IPCClient
    {
        public IPCRemoteObject RemoteObject;

        public IPCClient()
        {
            ChannelServices.RegisterChannel(new IpcClientChannel(IPCServer.PortName + "Client", new BinaryClientFormatterSinkProvider()), false);
            RemoteObject = (IPCRemoteObject)Activator.GetObject(typeof(IPCRemoteObject), "ipc://" + IPCServer.PortName + "/" + IPCServer.ObjectName);
        }
    }
}
