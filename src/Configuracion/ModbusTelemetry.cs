/*
 * Carries Modbus requests for one device through an HTTP server's two-way RPC endpoint.
 * ConnectAsync logs in with a username and password and keeps the returned token, the server URL
 * and the device id. Every read or write method then builds a Modbus frame, and SendMessage posts
 * it base64-encoded in a JSON body with the token and decodes the base64 reply. SendMessage turns
 * any failure into null, which callers report with the offline exception. Read methods return null
 * when the reply's slave id, function code or (for registers) length does not match, while write
 * methods throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Modbus;
using System.Net.Http;
using System.Threading.Tasks;

using System.Net.Http.Headers;
using System.Web.Script.Serialization;

namespace Configuracion
{

    class ModbusTelemetry
    {
        /// <summary>
        /// Login body, serialized to {"username":...,"password":...}.
        /// </summary>
        public class LoginRequestJSON {

            public string username;
            public string password;
        }
        /// <summary>
        /// Fields read from the login reply; only token is kept.
        /// </summary>
        public class LoginResponseJSON
        {

            public string token;
            public string refreshToken;
        }

        /// <summary>
        /// RPC request body: {"method":"modbus","params":"&lt;base64 frame&gt;"}.
        /// </summary>
        public class ModbusRequestJSON
        {
            public string method = "modbus";
            public string @params;
        }

        /// <summary>
        /// RPC reply; reply holds the base64 response frame.
        /// </summary>
        public class ModbusResponseJSON
        {
            public string reply;
        }
        
        /// <summary>
        /// Base URL given to ConnectAsync; SendMessage builds the RPC URL from it.
        /// </summary>
        String server;
        /// <summary>
        /// Access token from the login reply, sent with every RPC request.
        /// </summary>
        string token;
        /// <summary>
        /// Device id placed at the end of the RPC URL.
        /// </summary>
        string deviceID;

        /// <summary>
        /// Posts the credentials to the login endpoint and, on success, stores the token, URL and
        /// device id and returns true. Any exception, whether from the network, a non-success
        /// status or the JSON, is caught and returns false, leaving the stored fields unchanged.
        /// </summary>
        public async Task<bool> ConnectAsync(string url, String username, string password, String device)
        {
            bool res = false;
           
            try
            {
                string loginUrl = @"@/api/auth/login";

                // For url U, the login URL becomes U + "/api/auth/login", so a trailing slash on U
                // gives a double slash.
                loginUrl = loginUrl.Replace("@", url);

                LoginRequestJSON loginRequest = new LoginRequestJSON();
                loginRequest.username = username;
                loginRequest.password = password;

                JavaScriptSerializer json = new JavaScriptSerializer();
                string loginBody = json.Serialize(loginRequest);

                StringContent jsonContent = new StringContent(loginBody, Encoding.UTF8, "application/json");

                var httpClientLogin = new HttpClient();
                var responseLogin = await httpClientLogin.PostAsync(loginUrl, jsonContent);
                // A rejected login (an HTTP error status) throws here and returns false.
                responseLogin.EnsureSuccessStatusCode();

                var responseString = await responseLogin.Content.ReadAsStringAsync();

                LoginResponseJSON responseLoginJSON = json.Deserialize<LoginResponseJSON>(responseString);

                
                // The refresh token is never used.
                this.token = responseLoginJSON.token;

                this.server = url;
                this.deviceID = device;
                res = true;
                

            }
            catch
            {
               
            }

            return res;
        }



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
        /// Function 0x02: builds the 6-byte request, sends it, and unpacks length bits starting at
        /// reply[3]. For length 10 the bits come from all of reply[3] and bits 0-1 of reply[4]. The
        /// reply length is not checked.
        /// </summary>
        public async Task<bool[]> ReadInputs(byte slave, ushort address, ushort length)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.ReadInput);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(length));
            packageToSend.Add(GetLowByte(length));

            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }            
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadInput)
            {
                return null;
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
        /// Function 0x01: the same frame and unpacking as ReadInputs.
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

            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }            
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadCoil)
            {
                return null;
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
        /// Function 0x04: the reply must be 3 header bytes plus 2 per register, 11 bytes for length
        /// 4, otherwise null is returned.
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

            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadInputRegisters || reply.Length != length*2 + 3)
            {
                return null;
            }

            byte[] _data = new byte[length * 2];
            Array.Copy(reply, 3, _data, 0, length * 2);

            return ByteToUshort(_data);
        }

        /// <summary>
        /// Function 0x03: the same checks and conversion as ReadInputRegisters.
        /// </summary>
        public async Task<UInt16[]> ReadHoldingRegisters(byte slave, ushort address, ushort length)
        {
            List<byte> packageToSend = new List<byte>();
            packageToSend.Add(slave); //SlaveID
            packageToSend.Add((byte)ModbusFunction.ReadHoldingRegisters);
            packageToSend.Add(GetHighByte(address));
            packageToSend.Add(GetLowByte(address));
            packageToSend.Add(GetHighByte(length));
            packageToSend.Add(GetLowByte(length));

            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.ReadHoldingRegisters || reply.Length != length*2 + 3)
            {
                return null;
            }

            byte[] _data = new byte[length * 2];
            Array.Copy(reply, 3, _data, 0, length * 2);

            return ByteToUshort(_data);
        }

        /// <summary>
        /// Function 0x05: 0xFF00 turns the coil on and 0x0000 turns it off; an echo that does not
        /// match throws.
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
            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.WriteSingleCoil)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// Function 0x10: n registers give 7 + 2n request bytes, and the byte count is cast to a
        /// byte, so only its low 8 bits are sent.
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
            packageToSend.Add((byte)(data.Length * 2));
            for (int i = 0; i < data.Length; i++)
            {
                packageToSend.Add(GetHighByte(data[i]));
                packageToSend.Add(GetLowByte(data[i]));
            }

            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.WriteMultipleRegisters)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// Function 0x06 with one value, high byte first.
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

            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }            
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.WriteSingleRegister)
            {
                throw new Exception("Bad message");
            }
        }
        /// <summary>
        /// Function 0x16: the AND mask and then the OR mask, each high byte first.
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

            byte[] reply = await SendMessage(packageToSend);
            if (reply == null) {
                throw new Exception("Device is offline or wrong DeviceID");
            }            
            if (reply[0] != slave || reply[1] != (byte)ModbusFunction.MaskWriteRegister)
            {
                throw new Exception("Bad message");
            }
        }
        /// <summary>
        /// Function 0x17: one request that writes write_data at write_address and reads
        /// length_to_read registers from read_address; returns null when the reply does not match.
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
            packageToSend.Add((byte)(write_data.Length * 2));
            for (int i = 0; i < write_data.Length; i++)
            {
                packageToSend.Add(GetHighByte(write_data[i]));
                packageToSend.Add(GetLowByte(write_data[i]));
            }

            byte[] reply = await SendMessage(packageToSend);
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
        /// Posts the base64 frame to the two-way RPC endpoint for the stored device and returns the
        /// decoded reply. Requires a successful ConnectAsync, since the URL and token come from it.
        /// The HTTP status is not checked: a body without a reply field makes FromBase64String
        /// throw. That exception, a timeout or any network error is caught and returns null.
        /// </summary>
        async Task<byte[]> SendMessage(List<byte> message)
        {
            try
            {
                string url = @"@1/api/plugins/rpc/twoway/@2";

                // For server U and device D, the URL becomes U/api/plugins/rpc/twoway/D.
                url = url.Replace("@1", this.server);
                url = url.Replace("@2", this.deviceID);

                ModbusRequestJSON modbusRequest = new ModbusRequestJSON();
                modbusRequest.@params = Convert.ToBase64String(message.ToArray());

                JavaScriptSerializer json = new JavaScriptSerializer();
                string serializedRequest = json.Serialize(modbusRequest);

                StringContent jsonContent = new StringContent(serializedRequest, Encoding.UTF8, "application/json");
                // The token is sent as an X-Authorization header of the form "Bearer <token>",
                // added to the content headers.
                jsonContent.Headers.Add("X-Authorization", "Bearer "+this.token);

                string responseString;
                using (var httpClient = new HttpClient())
                {
                    // Ten-second limit; a timeout throws, and the catch below turns it into null.
                    httpClient.Timeout = new TimeSpan(0, 0, 10);
                    using (var response = await httpClient.PostAsync(url, jsonContent))
                    {
                        responseString = await response.Content.ReadAsStringAsync();
                    }
                }

                ModbusResponseJSON modbusResponse = json.Deserialize<ModbusResponseJSON>(responseString);

                

                return Convert.FromBase64String(modbusResponse.reply);
                
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Joins pairs high byte first: {0x12, 0x34} gives {0x1234}; an odd length returns null.
        /// </summary>
        public static UInt16[] ByteToUshort(byte[] data)
        {
            if (data.Length % 2 != 0)
            {
                return null;
            }

            UInt16[] result = new UInt16[data.Length / 2];

            for (int i = 0; i < data.Length; i += 2)
            {
                result[i / 2] = (UInt16)(data[i + 1] + (data[i] << 8));
            }

            return result;
        }

        /// <summary>
        /// 0x1234 gives 0x34.
        /// </summary>
        public static byte GetLowByte(ushort data)
        {
            return Convert.ToByte((data & 0x00FF) >> 0);
        }

        /// <summary>
        /// 0x1234 gives 0x12.
        /// </summary>
        public static byte GetHighByte(ushort data)
        {
            return Convert.ToByte((data & 0xFF00) >> 8);
        }
    }
}
