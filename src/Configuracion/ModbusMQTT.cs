/*
 * Carries Modbus requests over MQTT. Each public read or write method builds a Modbus frame: the
 * slave id, the function code, then the address and the count or value, high byte first.
 * PublishAsync base64-encodes the frame into a JSON or pipe-separated text message on the
 * configured topic, then blocks for up to five seconds until a message arrives on the topic's
 * /response subscription. ConnectAsync must run first, since it creates the client, stores the
 * topic and payload format, and attaches the handler that fills in the reply. The reply text and
 * its arrival flag are static, so overlapping requests, even from different instances, read the
 * same slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using Modbus;
using System.Threading.Tasks;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet;

using System.Web.Script.Serialization;

namespace Configuracion {
    class ModbusMQTT
    {
        
        /// <summary>
        /// JSON request body for payload format 0; it serializes to
        /// {"method":"modbus","params":"&lt;base64 frame&gt;"}.
        /// </summary>
        public class ModbusRequestJSON
        {
            public string method = "modbus";
            public string @params;
        }

        /// <summary>
        /// JSON reply body for payload format 0; reply holds the base64-encoded Modbus response
        /// frame.
        /// </summary>
        public class ModbusResponseJSON
        {
            public string reply;
        }
        /// <summary>
        /// Created by ConnectAsync; every request is queued through it.
        /// </summary>
        private IManagedMqttClient _mqttManagedClient;
        MqttFactory _mqttFactory;
        /// <summary>
        /// Text of the latest message received on any subscribed topic, shared by every instance
        /// because it is static.
        /// </summary>
        static String payloadResponse;
        /// <summary>
        /// Set by MessageReceivedAsync, and cleared by PublishAsync before each send and after each
        /// reply is read.
        /// </summary>
        static bool _dataReceived;

        /// <summary>
        /// Request topic; replies are expected on this topic plus "/response".
        /// </summary>
        string rpcTopic;
        /// <summary>
        /// 0 selects the JSON payload and 1 the "modbus|" text payload; any other value makes
        /// PublishAsync return null.
        /// </summary>
        int payloadFormat;

       /// <summary>
       /// Builds a managed client with the credentials and TCP server, starts it, subscribes to the
       /// response topic and hooks up the reply handler. Returns true once all of these succeed.
       /// Only OperationCanceledException is caught, which returns false; other exceptions reach
       /// the caller. Calling it again builds a new client and replaces the reference to the old
       /// one.
       /// </summary>
       public async Task<bool> ConnectAsync(string host, int port, String topic, int format, String username, String password)
        {
            bool res = false;
            _mqttFactory = new MqttFactory();
            _mqttManagedClient =  _mqttFactory.CreateManagedMqttClient();

            var mqttClientOptions = new MQTTnet.Client.MqttClientOptionsBuilder().WithCredentials(username, password).WithTcpServer(host, port);

            // The managed client retries a lost connection after 60 seconds.
            var options = new ManagedMqttClientOptionsBuilder()
               .WithAutoReconnectDelay(TimeSpan.FromSeconds(60))
               .WithClientOptions(mqttClientOptions.Build())
               .Build();

            rpcTopic = topic;
            payloadFormat = format;


            try
            {
                await _mqttManagedClient.StartAsync(options);
                // For topic "plant/rtu" the replies are read from "plant/rtu/response".
                await _mqttManagedClient.SubscribeAsync(rpcTopic + "/response");

                // The static handler stores every incoming payload in the shared fields that
                // PublishAsync polls.
                _mqttManagedClient.ApplicationMessageReceivedAsync += args => MessageReceivedAsync(args);
                
                res = true;
            }
            catch (OperationCanceledException)
            {
                System.Console.WriteLine("Timeout while connecting.");
            }
            return res;
        }


        /// <summary>
        /// Requires ConnectAsync to have run, since the client is only created there; the method
        /// always returns 0.
        /// </summary>
        public int Dispose()
        {

            _mqttManagedClient.Dispose();

            return 0;
        }

        /// <summary>
        /// Any message on a subscribed topic overwrites the previous payload, so an unrelated
        /// message that arrives while a request waits can be taken as its reply.
        /// </summary>
        private static Task MessageReceivedAsync(MQTTnet.Client.MqttApplicationMessageReceivedEventArgs args)
        {
            // The text is stored before the flag is set, because PublishAsync reads
            // payloadResponse as soon as it sees the flag.
            payloadResponse = Encoding.Default.GetString(args.ApplicationMessage.PayloadSegment.ToArray());
            _dataReceived = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sends one Modbus frame and returns the reply frame bytes. The flag is cleared before
        /// enqueueing so that a reply left over from an earlier request is not taken. SpinUntil
        /// then blocks the calling thread, polling the flag for up to 5000 ms; if the flag stays
        /// false, Exception("Timeout") is thrown. Returns null when payloadFormat is neither 0 nor
        /// 1.
        /// </summary>
        async Task<byte[]> PublishAsync(List<byte> message)
        {
           

            if (payloadFormat == 0)
            {
                ModbusRequestJSON jsonRequest = new ModbusRequestJSON();

                // For the frame 01 03 00 00 00 02, the params field is "AQMAAAAC".
                jsonRequest.@params = Convert.ToBase64String(message.ToArray());

                JavaScriptSerializer json = new JavaScriptSerializer();
                string request = json.Serialize(jsonRequest);
                _dataReceived = false;
                await _mqttManagedClient.EnqueueAsync(rpcTopic, request, MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);

                SpinWait.SpinUntil(() => _dataReceived, 5000);

                if (_dataReceived)
                {
                    _dataReceived = false;

                    // The reply field must hold base64; a message without it leaves reply null,
                    // and FromBase64String throws.
                    ModbusResponseJSON jsonReply = json.Deserialize<ModbusResponseJSON>(payloadResponse);
                    return Convert.FromBase64String(jsonReply.reply);
                }
                else
                {
                    throw new Exception("Timeout");
                }
            }if (payloadFormat == 1)
            {
                string b64 = Convert.ToBase64String(message.ToArray());
                // Format 1 payload: "modbus|" followed by the base64 frame, for example
                // "modbus|AQMAAAAC".
                string strToPublish = "modbus"+"|" + b64;

                _dataReceived = false;
                await _mqttManagedClient.EnqueueAsync(rpcTopic, strToPublish, MQTTnet.Protocol.MqttQualityOfServiceLevel.AtMostOnce);

                SpinWait.SpinUntil(() => _dataReceived, 5000);

                if (_dataReceived)
                {
                    _dataReceived = false;

                    // Skips the first 7 characters, the length of "modbus|" (6 letters plus the
                    // bar), and decodes the rest as base64; a reply shorter than 7 characters
                    // makes Substring throw.
                    string response = payloadResponse.Substring(7);

                    return Convert.FromBase64String(response);
                }
                else
                {
                    throw new Exception("Timeout");
                }
            }




            return null;
        }


        /// <summary>
        /// Modbus function codes, written into byte 1 of each request and compared with byte 1 of
        /// each reply.
        /// </summary>
        private enum ModbusFunction : byte
    {
        ReadCoil = 0x01,
        ReadInput = 0x02,
        ReadHoldingRegisters = 0x03,
        ReadInputRegisters = 0x04,
        WriteSingleCoil = 0x05,
        WriteSingleRegister = 0x06,
        WriteMultipleCoils = 0x0f,
        WriteMultipleRegisters = 0x10,
        MaskWriteRegister = 0x16,
        ReadWriteMultipleRegisters = 0x17,
    }




        /// <summary>
        /// Function 0x02: requests length discrete inputs starting at address and unpacks the
        /// packed bits of the reply. A null reply only happens when payloadFormat is not 0 or 1; a
        /// timeout propagates from PublishAsync. Only the reply's slave id and function code are
        /// checked, not its length.
        /// </summary>
        public async Task<bool[]> ReadInputs(byte slave, ushort address, ushort length)
        {
            // Request frame: slave, function, address high, address low, count high, count low, 6
            // bytes in all.
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.ReadInput);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(length));
            packageToSend.Add(GetLowByte(length));

            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadInput)
            {
                throw new Exception("Bad message");
            }

            // Bits start at reply[3], after the slave, function and byte count. k walks bits 0-7
            // of each byte and j moves on every 8 bits. For length 10, inputs 0-7 come from
            // reply[3] and inputs 8-9 from bits 0 and 1 of reply[4].
            bool[] _dataBool = new bool[length];
            int j = 3;
            int k = 0;
            for (int i = 0; i < length; i++)
            {

                _dataBool[i] = FormMain.Bit(reply[j], k);
                k++;
                if (k == 8)
                {
                    k = 0;
                    j++;
                }
            }

            return _dataBool;
        }

        /// <summary>
        /// Function 0x01: the same frame and bit unpacking as ReadInputs, applied to coils.
        /// </summary>
        public async Task<bool[]> ReadCoils(byte slave, ushort address, ushort length)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.ReadCoil);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(length));
            packageToSend.Add(GetLowByte(length));

            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadCoil)
            {
                throw new Exception("Bad message");
            }

            bool[] _dataBool = new bool[length];
            int j = 3;
            int k = 0;
            for (int i = 0; i < length; i++)
            {

                _dataBool[i] = FormMain.Bit(reply[j], k);
                k++;
                if (k == 8)
                {
                    k = 0;
                    j++;
                }
            }
            return _dataBool;
        }

        /// <summary>
        /// Function 0x04: reads length 16-bit registers. The reply must be exactly 3 header bytes
        /// plus 2 bytes per register, for example 11 bytes for length 4, or Exception("Bad
        /// message") is thrown.
        /// </summary>
        public async Task<UInt16[]> ReadInputRegisters(byte slave, ushort address, ushort length)
        {

            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.ReadInputRegisters);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(length));
            packageToSend.Add(GetLowByte(length));

            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadInputRegisters || reply.Length != length*2 + 3)
            {
                throw new Exception("Bad message");
            }

            // Drops the 3 header bytes and converts the rest high byte first.
            byte[] _data = new byte[length * 2];
            Array.Copy(reply, 3, _data, 0, length * 2);

            return ByteToUshort(_data);
        }

        /// <summary>
        /// Function 0x03, as in ReadInputRegisters, except that any exception from PublishAsync,
        /// including its timeout, is caught and leaves reply null. Every failure to get a reply is
        /// therefore reported as the offline message.
        /// </summary>
        public async Task<UInt16[]> ReadHoldingRegisters(byte slave, ushort address, ushort length)
        {

            byte[] reply = null;
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.ReadHoldingRegisters);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(length));
            packageToSend.Add(GetLowByte(length));

            try
            {
                reply = await PublishAsync(packageToSend);
            }
            catch (Exception)
            {

            }

            if (reply == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");

            }

            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadHoldingRegisters || reply.Length != length*2 + 3)
            {
                throw new Exception("Bad message");
            }

            byte[] _data = new byte[length * 2];
            Array.Copy(reply, 3, _data, 0, length * 2);

            return ByteToUshort(_data);
        }

        /// <summary>
        /// Function 0x05: the value field is 0xFF00 for on and 0x0000 for off, the two values
        /// Modbus accepts for a single coil. Only the echo's slave id and function code are
        /// checked.
        /// </summary>
        public async Task WriteSingleCoil(byte slave, ushort address, bool value)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.WriteSingleCoil);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add((byte)(value ? 0xFF : 0x00));
            packageToSend.Add(0x00);
            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.WriteSingleCoil)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// Function 0x10: the frame is slave, function, address, register count, byte count, then
        /// each value high byte first, so n registers give 7 + 2n bytes.
        /// </summary>
        public async Task WriteMultipleRegisters(byte slave, ushort address, ushort[] data)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.WriteMultipleRegisters);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte((ushort)data.Length));
            packageToSend.Add(GetLowByte((ushort)data.Length));
            // The cast keeps the low 8 bits of the byte count: 3 registers give 6, while 128
            // registers give 256, which is sent as 0.
            packageToSend.Add((byte)(data.Length * 2));
            for (int i = 0; i < data.Length; i++)
            {
                packageToSend.Add(GetHighByte(data[i]));
                packageToSend.Add(GetLowByte(data[i]));
            }

            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.WriteMultipleRegisters)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// Function 0x06: writes one 16-bit value; the reply is checked only for slave id and
        /// function code.
        /// </summary>
        public async Task WriteSingleRegister(byte slave, ushort address, ushort value)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.WriteSingleRegister);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(value));
            packageToSend.Add(GetLowByte(value));

            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.WriteSingleRegister)
            {
                throw new Exception("Bad message");
            }
        }
        /// <summary>
        /// Function 0x16: sends an AND mask and then an OR mask, and Modbus has the device store
        /// (current AND and) OR (or AND NOT and).
        /// </summary>
        public async Task MaskWriteRegister(byte slave, ushort address, ushort and, ushort or)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.MaskWriteRegister);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(and));
            packageToSend.Add(GetLowByte(and));
            packageToSend.Add(GetHighByte(or));
            packageToSend.Add(GetLowByte(or));

            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }            
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.MaskWriteRegister)
            {
                throw new Exception("Bad message");
            }
        }
        /// <summary>
        /// Function 0x17: writes write_data at write_address and reads length_to_read registers
        /// from read_address in one request. Unlike the other register reads here, a reply with the
        /// wrong slave, function or length returns null instead of throwing.
        /// </summary>
        public async Task<UInt16[]> ReadWriteMultipleRegisters(byte slave, ushort read_address, ushort length_to_read, ushort write_address, ushort[] write_data)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.ReadWriteMultipleRegisters);
            packageToSend.Add(GetHighByte(read_address));
            packageToSend.Add(GetLowByte(read_address));
            packageToSend.Add(GetHighByte(length_to_read));
            packageToSend.Add(GetLowByte(length_to_read));
            packageToSend.Add(GetHighByte(write_address));
            packageToSend.Add(GetLowByte(write_address));
            packageToSend.Add(GetHighByte((ushort)write_data.Length));
            packageToSend.Add(GetLowByte((ushort)write_data.Length));
            // Byte count of the write block, 2 per register, cast to a byte as in
            // WriteMultipleRegisters.
            packageToSend.Add((byte)(write_data.Length * 2));
            for (int i = 0; i < write_data.Length; i++)
            {
                packageToSend.Add(GetHighByte(write_data[i]));
                packageToSend.Add(GetLowByte(write_data[i]));
            }

            byte[] reply = await PublishAsync(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadWriteMultipleRegisters || reply.Length != length_to_read * 2 + 3)
            {
                return null;
            }

            byte[] _data = new byte[length_to_read * 2];
            Array.Copy(reply, 3, _data, 0, length_to_read * 2);


            return ByteToUshort(_data);
        }

        /// <summary>
        /// Joins byte pairs high byte first: {0x12, 0x34, 0x00, 0x0A} becomes {0x1234, 0x000A}. An
        /// odd-length array returns null, and an empty one returns an empty array.
        /// </summary>
        public static UInt16[] ByteToUshort(byte[] data) {
            if (data.Length % 2 != 0) {
                return null;
            }

            UInt16[] result = new UInt16[data.Length / 2];

            for (int i = 0; i < data.Length; i += 2) {
                result[i / 2] = (UInt16)(data[i + 1] + (data[i] << 8));
            }

            return result;
        }

        /// <summary>
        /// Keeps bits 0-7: 0x1234 gives 0x34.
        /// </summary>
        public static byte GetLowByte(ushort data)
        {
            return Convert.ToByte((data & 0x00FF) >> 0);
        }

        /// <summary>
        /// Keeps bits 8-15 and shifts them down: 0x1234 gives 0x12.
        /// </summary>
        public static byte GetHighByte(ushort data)
        {
            return Convert.ToByte((data & 0xFF00) >> 8);
        }
    }
}
