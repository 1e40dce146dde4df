// Stands in for MQTTnet 4.x with MQTTnet.Extensions.ManagedClient: a small MQTT 3.1.1 client over plain TCP (QoS 0,
// clean session, random client id, keep-alive 15 s) with the managed client's background connect, reconnect,
// stored subscriptions and offline queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Client;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Protocol;

namespace MQTTnet
{
    public class MqttFactory
    {
        public IManagedMqttClient CreateManagedMqttClient()
        {
            return new ManagedMqttClient();
        }
    }

    public class MqttApplicationMessage
    {
        /// <summary>
        /// Only the payload is filled in here; MQTTnet's message also carries Topic,
        /// QualityOfServiceLevel and Retain, which this stub never sets, so a handler cannot tell
        /// which topic a message came from.
        /// </summary>
        public ArraySegment<byte> PayloadSegment { get; internal set; }
    }
}

namespace MQTTnet.Protocol
{
    public enum MqttQualityOfServiceLevel
    {
        AtMostOnce = 0
    }
}

namespace MQTTnet.Client
{
    public class MqttClientOptions
    {
        internal string Host;
        internal int Port;
        internal string UserName;
        internal string Password;
    }

    public class MqttClientOptionsBuilder
    {
        private readonly MqttClientOptions options = new MqttClientOptions();

        public MqttClientOptionsBuilder WithCredentials(string username, string password)
        {
            options.UserName = username;
            options.Password = password;
            return this;
        }

        public MqttClientOptionsBuilder WithTcpServer(string server, int port = 1883)
        {
            options.Host = server;
            options.Port = port;
            return this;
        }

        /// <summary>
        /// Build here returns the options exactly as set, with no check; MQTTnet's builder throws
        /// InvalidOperationException when no TCP or WebSocket server was given.
        /// </summary>
        public MqttClientOptions Build()
        {
            return options;
        }
    }

    public class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessage ApplicationMessage { get; internal set; }
    }
}

namespace MQTTnet.Extensions.ManagedClient
{
    public class ManagedMqttClientOptions
    {
        internal TimeSpan AutoReconnectDelay = TimeSpan.FromSeconds(5);
        internal MqttClientOptions ClientOptions;
    }

    public class ManagedMqttClientOptionsBuilder
    {
        private readonly ManagedMqttClientOptions options = new ManagedMqttClientOptions();

        public ManagedMqttClientOptionsBuilder WithAutoReconnectDelay(TimeSpan delay)
        {
            options.AutoReconnectDelay = delay;
            return this;
        }

        public ManagedMqttClientOptionsBuilder WithClientOptions(MqttClientOptions clientOptions)
        {
            options.ClientOptions = clientOptions;
            return this;
        }

        /// <summary>
        /// Build here does not check ClientOptions; MQTTnet's managed builder throws
        /// InvalidOperationException when it is null. In this stub a null ClientOptions only shows
        /// up on the background thread, where each connect attempt fails and is retried after the
        /// delay.
        /// </summary>
        public ManagedMqttClientOptions Build()
        {
            return options;
        }
    }

    public interface IManagedMqttClient : IDisposable
    {
        event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;
        Task StartAsync(ManagedMqttClientOptions options);
        Task SubscribeAsync(string topic);
        Task EnqueueAsync(string topic, string payload, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce);
    }

    /// <summary>
    /// One background thread connects, (re)subscribes, flushes the queue and reads packets until the link drops,
    /// then waits AutoReconnectDelay and starts again. Writes from any thread go through Send under one lock.
    /// </summary>
    internal class ManagedMqttClient : IManagedMqttClient
    {
        private const int KeepAliveSeconds = 15;
        private readonly object sync = new object();
        private readonly List<string> topics = new List<string>();
        private readonly Queue<byte[]> pending = new Queue<byte[]>();
        private readonly ManualResetEvent stopped = new ManualResetEvent(false);
        private ManagedMqttClientOptions options;
        private TcpClient tcp;
        private NetworkStream stream;
        private Timer pingTimer;
        private ushort packetId;

        private bool connected;

        public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

        /// <summary>
        /// Each call here starts one more connection thread. MQTTnet throws ArgumentNullException
        /// for null options and InvalidOperationException when the managed client is already
        /// started.
        /// </summary>
        public Task StartAsync(ManagedMqttClientOptions options)
        {
            this.options = options;
            new Thread(Run) { IsBackground = true, Name = "MQTT client" }.Start();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The topic list keeps duplicates here, so a topic subscribed twice is sent twice on
        /// connect and again on every reconnect; MQTTnet's managed client keeps one stored
        /// subscription per topic.
        /// </summary>
        public Task SubscribeAsync(string topic)
        {
            lock (sync)
            {
                topics.Add(topic);
                if (connected) Send(Subscribe(topic));
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The quality-of-service argument is ignored here, and every publish goes out as QoS 0
        /// with retain unset. While the client is connected, the packet is written at once instead
        /// of passing through MQTTnet's queue.
        /// </summary>
        public Task EnqueueAsync(string topic, string payload, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce)
        {
            List<byte> body = new List<byte>();
            AddString(body, topic);
            body.AddRange(Encoding.UTF8.GetBytes(payload ?? ""));
            lock (sync)
            {
                byte[] packet = Packet(0x30, body);
                if (connected) Send(packet);
                else pending.Enqueue(packet);
            }
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            stopped.Set();
            lock (sync)
            {
                if (connected) Send(new byte[] { 0xE0, 0 });
                Close();
            }
        }

        private void Run()
        {
            while (!stopped.WaitOne(0))
            {
                try
                {
                    Connect();
                    ReadLoop();
                }
                catch (Exception)
                {
                }
                lock (sync) Close();
                stopped.WaitOne(options.AutoReconnectDelay);
            }
        }

        private void Connect()
        {
            MqttClientOptions o = options.ClientOptions;
            TcpClient client = new TcpClient();
            lock (sync)
            {
                if (stopped.WaitOne(0)) return;
                tcp = client;
            }
            client.Connect(o.Host, o.Port);
            client.ReceiveTimeout = KeepAliveSeconds * 2000;
            stream = client.GetStream();

            bool user = !string.IsNullOrEmpty(o.UserName);
            bool password = user && o.Password != null;
            List<byte> body = new List<byte>();
            AddString(body, "MQTT");
            body.Add(4);
            body.Add((byte)(0x02 | (user ? 0x80 : 0) | (password ? 0x40 : 0)));
            body.Add(0);
            body.Add(KeepAliveSeconds);
            AddString(body, Guid.NewGuid().ToString("N"));
            if (user) AddString(body, o.UserName);
            if (password) AddString(body, o.Password);
            byte[] connect = Packet(0x10, body);
            stream.Write(connect, 0, connect.Length);

            byte[] connack = ReadPacket(out byte type);
            if (type != 0x20 || connack.Length < 2 || connack[1] != 0)
                throw new IOException("Connection refused by the broker.");

            lock (sync)
            {
                foreach (string topic in topics) Send(Subscribe(topic));
                while (pending.Count > 0) Send(pending.Dequeue());
                connected = true;
                pingTimer = new Timer(state => { lock (sync) { if (connected) Send(new byte[] { 0xC0, 0 }); } },
                    null, KeepAliveSeconds * 1000, KeepAliveSeconds * 1000);
            }
        }

        private void ReadLoop()
        {
            while (true)
            {
                byte[] body = ReadPacket(out byte type);
                if ((type & 0xF0) != 0x30) continue;
                int topicLength = (body[0] << 8) | body[1];
                int start = 2 + topicLength + ((type & 0x06) != 0 ? 2 : 0);
                MqttApplicationMessageReceivedEventArgs args = new MqttApplicationMessageReceivedEventArgs
                {
                    ApplicationMessage = new MqttApplicationMessage
                    {
                        PayloadSegment = new ArraySegment<byte>(body, start, body.Length - start)
                    }
                };
                Func<MqttApplicationMessageReceivedEventArgs, Task> handlers = ApplicationMessageReceivedAsync;
                if (handlers == null) continue;
                foreach (Func<MqttApplicationMessageReceivedEventArgs, Task> handler in handlers.GetInvocationList())
                {
                    try
                    {
                        handler(args).Wait();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private byte[] ReadPacket(out byte type)
        {
            type = ReadBytes(1)[0];
            int length = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = ReadBytes(1)[0];
                length |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0) break;
            }
            return ReadBytes(length);
        }

        private byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            for (int offset = 0; offset < count; )
            {
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0) throw new IOException("Connection closed by the broker.");
                offset += n;
            }
            return buffer;
        }

        /// <summary>
        /// Called under the lock; a failed write drops the connection and the reader thread reconnects.
        /// </summary>
        private void Send(byte[] packet)
        {
            try
            {
                stream.Write(packet, 0, packet.Length);
            }
            catch (Exception)
            {
                Close();
            }
        }

        private void Close()
        {
            connected = false;
            if (pingTimer != null) pingTimer.Dispose();
            pingTimer = null;
            if (tcp != null) tcp.Close();
        }

        private byte[] Subscribe(string topic)
        {
            if (++packetId == 0) packetId = 1;
            List<byte> body = new List<byte> { (byte)(packetId >> 8), (byte)packetId };
            AddString(body, topic);
            body.Add(0);
            return Packet(0x82, body);
        }

        private static void AddString(List<byte> body, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            body.Add((byte)(bytes.Length >> 8));
            body.Add((byte)bytes.Length);
            body.AddRange(bytes);
        }

        private static byte[] Packet(byte header, List<byte> body)
        {
            List<byte> packet = new List<byte> { header };
            int length = body.Count;
            do
            {
                byte b = (byte)(length & 0x7F);
                length >>= 7;
                packet.Add(length > 0 ? (byte)(b | 0x80) : b);
            }
            while (length > 0);
            packet.AddRange(body);
            return packet.ToArray();
        }
    }
}
