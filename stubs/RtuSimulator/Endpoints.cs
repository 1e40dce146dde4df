// Stand-in for the RTU controller's links: Modbus TCP, Modbus RTU on a serial device, the telemetry REST calls,
// MQTT requests through a broker and the BLE endpoint (framed as the top of stubs/IPWorksBLE.cs says), all on
// loopback and all answered from the one register image in Simulator.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Protocol;

namespace RtuSimulator
{
    public partial class Simulator
    {
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly JavaScriptSerializer json = new JavaScriptSerializer();
        readonly HashSet<string> tokens = new HashSet<string>();
        TcpListener tcp;
        TcpListener ble;
        HttpListener http;
        Stream serial;
        IManagedMqttClient mqtt;

        public void Start()
        {
            if (Options.TcpPort > 0)
            {
                tcp = Listen(Options.TcpPort, ServeTcp);
            }
            if (Options.BlePort > 0)
            {
                ble = Listen(Options.BlePort, ServeBle);
            }
            if (Options.HttpPort > 0)
            {
                http = new HttpListener();
                http.Prefixes.Add("http://127.0.0.1:" + Options.HttpPort + "/");
                http.Start();
                Run(ServeHttp);
            }
            if (!string.IsNullOrEmpty(Options.Serial))
            {
                try
                {
                    SerialPort port = new SerialPort(Options.Serial, Options.Baud, Options.Parity, 8, StopBits.One);
                    port.ReadTimeout = 50;
                    port.Open();
                    serial = port.BaseStream;
                }
                catch (IOException)
                {
                    // Mono 6.8 cannot open a pty as a SerialPort (its DTR ioctl fails): use the pty as a plain file.
                    serial = new FileStream(Options.Serial, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                }
                Run(ServeSerial);
            }
            if (!string.IsNullOrEmpty(Options.MqttHost) && Options.MqttPort > 0)
            {
                mqtt = new MqttFactory().CreateManagedMqttClient();
                mqtt.ApplicationMessageReceivedAsync += ServeMqtt;
                mqtt.StartAsync(new ManagedMqttClientOptionsBuilder()
                    .WithAutoReconnectDelay(TimeSpan.FromSeconds(1))
                    .WithClientOptions(new MqttClientOptionsBuilder().WithTcpServer(Options.MqttHost, Options.MqttPort).Build())
                    .Build()).Wait();
                mqtt.SubscribeAsync(Options.MqttTopic).Wait();
            }
        }

        public void Stop()
        {
            tcp?.Stop();
            ble?.Stop();
            http?.Close();
            serial?.Close();
            mqtt?.Dispose();
            lock (clients)
            {
                clients.ForEach(c => c.Close());
            }
        }

        public void Dispose()
        {
            Stop();
        }

        static void Run(ThreadStart body)
        {
            new Thread(body) { IsBackground = true }.Start();
        }

        TcpListener Listen(int port, Action<NetworkStream> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Run(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    Run(() =>
                    {
                        try
                        {
                            serve(client.GetStream());
                        }
                        catch (Exception)
                        {
                        }
                        client.Close();
                        lock (clients)
                        {
                            clients.Remove(client);
                        }
                    });
                }
            });
            return listener;
        }

        static bool ReadFull(Stream stream, byte[] buffer)
        {
            for (int offset = 0; offset < buffer.Length; )
            {
                int n = stream.Read(buffer, offset, buffer.Length - offset);
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
            }
            return true;
        }

        /// <summary>Modbus TCP: MBAP header (transaction, protocol, length), then unit id and PDU.</summary>
        void ServeTcp(NetworkStream stream)
        {
            byte[] head = new byte[6];
            // The protocol id in the MBAP header is not checked, and neither is the unit id, so
            // every request is answered. Modbus TCP uses only protocol id 0.
            while (ReadFull(stream, head))
            {
                byte[] frame = new byte[Word(head, 4)];
                if (!ReadFull(stream, frame))
                {
                    return;
                }
                byte[] reply = Process(frame);
                byte[] message = new byte[6 + reply.Length];
                Array.Copy(head, message, 4);
                message[4] = (byte)(reply.Length >> 8);
                message[5] = (byte)reply.Length;
                reply.CopyTo(message, 6);
                stream.Write(message, 0, message.Length);
            }
        }

        /// <summary>BLE endpoint: 2-byte big-endian length before every message; length 0 reads the last reply.</summary>
        void ServeBle(NetworkStream stream)
        {
            byte[] last = new byte[0];
            Send(stream, Encoding.UTF8.GetBytes(Options.Name));
            byte[] length = new byte[2];
            while (ReadFull(stream, length))
            {
                byte[] frame = new byte[Word(length, 0)];
                if (frame.Length == 0)
                {
                    Send(stream, last);
                }
                else if (ReadFull(stream, frame))
                {
                    last = Process(frame);
                }
            }
        }

        static void Send(NetworkStream stream, byte[] data)
        {
            byte[] message = new byte[2 + data.Length];
            message[0] = (byte)(data.Length >> 8);
            message[1] = (byte)data.Length;
            data.CopyTo(message, 2);
            stream.Write(message, 0, message.Length);
        }

        /// <summary>Frame carried as base64 text (telemetry and MQTT): returns the base64 reply.</summary>
        string Process(string request)
        {
            return Convert.ToBase64String(Process(Convert.FromBase64String(request)));
        }

        /// <summary>
        /// Telemetry REST: a login with the stand-in's user and password returns a new token (401 otherwise); the
        /// two-way RPC call to the stand-in's device id carries one Modbus frame, with a token from a login in
        /// X-Authorization (401 without it, 404 for another device id).
        /// </summary>
        void ServeHttp()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                string answer = null;
                context.Response.StatusCode = 404;
                try
                {
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    if (path == "/api/auth/login")
                    {
                        var login = json.Deserialize<Dictionary<string, object>>(body);
                        context.Response.StatusCode = 401;
                        if ((login["username"] as string) == Options.User && (login["password"] as string) == Options.Password)
                        {
                            string token = Guid.NewGuid().ToString("N");
                            lock (tokens) { tokens.Add(token); }
                            answer = "{\"token\":\"" + token + "\"}";
                            context.Response.StatusCode = 200;
                        }
                    }
                    else if (path.StartsWith("/api/plugins/rpc/twoway/"))
                    {
                        string authorization = context.Request.Headers["X-Authorization"] ?? "";
                        bool known;
                        lock (tokens) { known = authorization.StartsWith("Bearer ") && tokens.Contains(authorization.Substring(7)); }
                        if (!known)
                        {
                            context.Response.StatusCode = 401;
                        }
                        else if (path.Substring(24) == Options.Device)
                        {
                            var request = json.Deserialize<Dictionary<string, object>>(body);
                            answer = "{\"reply\":\"" + Process((string)request["params"]) + "\"}";
                            context.Response.StatusCode = 200;
                        }
                    }
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 400;
                }
                byte[] data = Encoding.UTF8.GetBytes(answer ?? "{}");
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        /// <summary>MQTT: a request on the topic, JSON or Ultralight, is answered once on topic/response.</summary>
        Task ServeMqtt(MqttApplicationMessageReceivedEventArgs args)
        {
            string text = Encoding.UTF8.GetString(args.ApplicationMessage.PayloadSegment.ToArray());
            string answer;
            try
            {
                if (text.StartsWith("modbus|"))
                {
                    answer = "modbus|" + Process(text.Substring(7));
                }
                else
                {
                    var request = json.Deserialize<Dictionary<string, object>>(text);
                    answer = "{\"reply\":\"" + Process((string)request["params"]) + "\"}";
                }
            }
            catch (Exception)
            {
                return Task.CompletedTask;
            }
            return mqtt.EnqueueAsync(Options.MqttTopic + "/response", answer, MqttQualityOfServiceLevel.AtMostOnce);
        }

        /// <summary>
        /// Modbus RTU: a frame is complete when its length (from the function code and quantity) has arrived;
        /// a pause of ReadTimeout (serial port only), a bad CRC or an unknown function code drops it.
        /// </summary>
        void ServeSerial()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[1024];
            while (true)
            {
                int n;
                try
                {
                    n = serial.Read(chunk, 0, chunk.Length);
                }
                catch (TimeoutException)
                {
                    buffer.Clear();
                    continue;
                }
                catch (Exception)
                {
                    return;
                }
                if (n <= 0)
                {
                    return;
                }
                buffer.AddRange(chunk.Take(n));
                int length = RtuLength(buffer);
                if (length < 0)
                {
                    buffer.Clear();
                }
                if (length <= 0 || buffer.Count < length)
                {
                    continue;
                }
                byte[] frame = buffer.Take(length - 2).ToArray();
                int crc = buffer[length - 2] | buffer[length - 1] << 8;
                buffer.Clear();
                // Every unit id gets a reply here, including the broadcast address 0, because the
                // id is never compared with HR_SLAVE_ID. Under the Modbus serial line standard, a
                // slave answers only its own address and never replies to a broadcast.
                if (Crc(frame) != crc)
                {
                    continue;
                }
                byte[] reply = Process(frame);
                int replyCrc = Crc(reply);
                byte[] message = reply.Concat(new[] { (byte)replyCrc, (byte)(replyCrc >> 8) }).ToArray();
                serial.Write(message, 0, message.Length);
                serial.Flush();
            }
        }

        static int RtuLength(List<byte> frame)
        {
            if (frame.Count < 2)
            {
                return 0;
            }
            switch (frame[1])
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    return 8;
                case 16:
                    return frame.Count < 6 ? 0 : 9 + 2 * (frame[4] << 8 | frame[5]);
                case 22:
                    return 10;
                case 23:
                    return frame.Count < 10 ? 0 : 13 + 2 * (frame[8] << 8 | frame[9]);
                default:
                    return -1;
            }
        }

        static int Crc(byte[] data)
        {
            int crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return crc;
        }
    }
}
