// Stand-in for the device's connection manager (OpenNETCF.Net.ConnectionManager on the
// handheld). The destinations are this machine's network interfaces; connecting to one
// only checks that it is up, since this machine's network needs no dialling.
using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace OpenNETCF.Net
{
    public enum ConnectionStatus
    {
        Disconnected,
        Connected
    }

    public class ConnectionManager
    {
        public ConnectionManager()
        {
            Status = ConnectionStatus.Disconnected;
        }

        public ConnectionStatus Status { get; private set; }

        // One destination per network interface: Description = its name, Guid = derived from the name.
        public DestinationInfoCollection EnumDestinations()
        {
            DestinationInfoCollection list = new DestinationInfoCollection();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                DestinationInfo di = new DestinationInfo();
                di.Description = ni.Name;
                di.Guid = GuidOf(ni.Name);
                list.Add(di);
            }
            return list;
        }

        // Connected when the destination is one of this machine's interfaces and it is up
        // (loopback counts as up: Mono reports its state as Unknown); otherwise throws.
        public void Connect(Guid destGuid, bool exclusive, ConnectionMode mode)
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (GuidOf(ni.Name) != destGuid)
                    continue;
                bool up = ni.OperationalStatus == OperationalStatus.Up ||
                    (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback &&
                     ni.OperationalStatus != OperationalStatus.Down);
                if (!up)
                    throw new InvalidOperationException("Connection " + ni.Name + " is not up");
                Status = ConnectionStatus.Connected;
                return;
            }
            throw new ArgumentException("No such destination: " + destGuid);
        }

        public void RequestDisconnect()
        {
            Status = ConnectionStatus.Disconnected;
        }

        static Guid GuidOf(string name)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
        }
    }
}
