// Stands in for /n software IPWorks BLE (nsoftware.IPWorksBLE.Bleclient), a licensed BLE stack. Setting
// RuntimeLicense refuses every key, as the library does without a licence, and the component then neither
// scans nor connects. Otherwise the "devices" are the
// controller stand-in's BLE endpoints on TCP (BLE_ENDPOINTS, default 127.0.0.1:5024): every message is a 2-byte
// big-endian length and its bytes; the endpoint sends its name first, a write is a request frame, and an empty
// message reads back the last reply.
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.IPWorksBLE
{
    public class BleclientAdvertisementEventArgs : EventArgs
    {
        public string Name { get; internal set; }
        public string ServerId { get; internal set; }
    }

    public delegate void OnAdvertisementHandler(object sender, BleclientAdvertisementEventArgs e);

    public class Bleclient : Component
    {
        private TcpClient client;
        private NetworkStream stream;
        private bool unlicensed;

        public Bleclient(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public string RuntimeLicense
        {
            set
            {
                unlicensed = true;
                throw new InvalidOperationException("No valid IPWorks BLE runtime license.");
            }
        }

        /// <summary>
        /// Once a licence was refused, the component does no work at all.
        /// </summary>
        private void CheckLicense()
        {
            if (unlicensed) throw new InvalidOperationException("No valid IPWorks BLE runtime license.");
        }

        public event OnAdvertisementHandler OnAdvertisement;

        public bool Scanning { get; private set; }

        /// <summary>
        /// Every second, each endpoint that answers is reported as an advertisement until StopScanning.
        /// </summary>
        public void StartScanning(string serviceUuids)
        {
            CheckLicense();
            Scanning = true;
            new Thread(() =>
            {
                while (Scanning)
                {
                    foreach (string endpoint in Endpoints())
                    {
                        try
                        {
                            using (TcpClient probe = Open(endpoint))
                            {
                                string name = Encoding.UTF8.GetString(Receive(probe.GetStream()));
                                OnAdvertisement?.Invoke(this, new BleclientAdvertisementEventArgs { Name = name, ServerId = endpoint });
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    Thread.Sleep(1000);
                }
            }) { IsBackground = true }.Start();
        }

        public void StopScanning()
        {
            Scanning = false;
        }

        public void Connect(string serverId)
        {
            CheckLicense();
            Disconnect();
            client = Open(serverId);
            stream = client.GetStream();
            Receive(stream);
        }

        public void Discover(string serviceUuids, string characteristicUuids, bool discoverDescriptors, string includedByServiceId)
        {
            if (client == null) throw new InvalidOperationException("Not connected.");
        }

        public void Disconnect()
        {
            if (client != null) client.Close();
            client = null;
            stream = null;
        }

        public void PostValue(string serviceId, string characteristicId, byte[] value)
        {
            Send(value);
        }

        public byte[] ReadValue(string serviceId, string characteristicId, string descriptorId)
        {
            Send(new byte[0]);
            return Receive(stream);
        }

        private static string[] Endpoints()
        {
            string list = Environment.GetEnvironmentVariable("BLE_ENDPOINTS");
            return (string.IsNullOrEmpty(list) ? "127.0.0.1:5024" : list).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static TcpClient Open(string endpoint)
        {
            int colon = endpoint.LastIndexOf(':');
            TcpClient tcp = new TcpClient(endpoint.Substring(0, colon), int.Parse(endpoint.Substring(colon + 1)));
            tcp.ReceiveTimeout = 5000;
            return tcp;
        }

        private void Send(byte[] value)
        {
            if (stream == null) throw new InvalidOperationException("Not connected.");
            byte[] message = new byte[value.Length + 2];
            message[0] = (byte)(value.Length >> 8);
            message[1] = (byte)value.Length;
            value.CopyTo(message, 2);
            stream.Write(message, 0, message.Length);
        }

        private static byte[] Receive(NetworkStream from)
        {
            byte[] header = ReadBytes(from, 2);
            return ReadBytes(from, (header[0] << 8) | header[1]);
        }

        private static byte[] ReadBytes(NetworkStream from, int count)
        {
            byte[] buffer = new byte[count];
            for (int offset = 0; offset < count; )
            {
                int n = from.Read(buffer, offset, count - offset);
                if (n <= 0) throw new IOException("Connection closed by the device.");
                offset += n;
            }
            return buffer;
        }
    }
}
