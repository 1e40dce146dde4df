// Stands in for NModbus4 (namespaces Modbus, Modbus.Message, Modbus.Device): the RTU master over a SerialPort and
// the Modbus TCP master over a TcpClient that CustomModbus.cs uses. Both really frame, send and check requests.
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using Modbus.Message;

namespace Modbus
{
    /// <summary>
    /// Raised when the slave answers with an exception response (function code | 0x80).
    /// </summary>
    public class SlaveException : Exception
    {
        /// <summary>
        /// Here the function and exception codes appear only in the message text; NModbus4's
        /// SlaveException also exposes them as properties such as FunctionCode and
        /// SlaveExceptionCode.
        /// </summary>
        public SlaveException(byte functionCode, byte exceptionCode)
            : base(string.Format("Slave exception: function code {0}, exception code {1}.", functionCode, exceptionCode))
        {
        }
    }
}

namespace Modbus.Message
{
    public interface IModbusMessage
    {
        byte SlaveAddress { get; set; }
        byte[] ProtocolDataUnit { get; }
        void Initialize(byte[] frame);
    }
}

namespace Modbus.Device
{
    /// <summary>
    /// Requests and replies shared by both masters; the transports only move PDUs.
    /// </summary>
    public abstract class ModbusMaster : IDisposable
    {
        private const int Retries = 3;

        /// <summary>
        /// Sends [function code, data...] to a slave and returns the reply PDU, function code first.
        /// </summary>
        protected abstract byte[] Transact(byte slave, byte[] pdu);

        public abstract void Dispose();

        private byte[] Execute(byte slave, byte[] pdu)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    byte[] reply = Transact(slave, pdu);
                    if (reply[0] == (pdu[0] | 0x80)) throw new SlaveException(pdu[0], reply[1]);
                    if (reply[0] != pdu[0]) throw new IOException("Response function code does not match request.");
                    return reply;
                }
                catch (Exception ex) when ((ex is IOException || ex is TimeoutException) && attempt < Retries)
                {
                    Thread.Sleep(250);
                }
            }
        }

        private static byte[] Request(byte function, ushort a, ushort b, ushort[] data)
        {
            int n = data == null ? 5 : 6 + data.Length * 2;
            byte[] pdu = new byte[n];
            pdu[0] = function;
            pdu[1] = (byte)(a >> 8);
            pdu[2] = (byte)a;
            pdu[3] = (byte)(b >> 8);
            pdu[4] = (byte)b;
            if (data != null)
            {
                pdu[5] = (byte)(data.Length * 2);
                for (int i = 0; i < data.Length; i++)
                {
                    pdu[6 + i * 2] = (byte)(data[i] >> 8);
                    pdu[7 + i * 2] = (byte)data[i];
                }
            }
            return pdu;
        }

        private static byte[] CheckByteCount(byte[] reply, int count)
        {
            if (reply.Length < 2 || reply[1] != count || reply.Length != count + 2)
                throw new IOException("Response byte count does not match request.");
            return reply;
        }

        /// <summary>
        /// The count is not checked here. NModbus4 throws ArgumentException for ReadCoils and
        /// ReadInputs outside 1 to 2000 points, while this stub sends any count to the slave.
        /// </summary>
        private bool[] ReadBits(byte function, byte slave, ushort start, ushort count)
        {
            byte[] reply = CheckByteCount(Execute(slave, Request(function, start, count, null)), (count + 7) / 8);
            bool[] bits = new bool[count];
            for (int i = 0; i < count; i++)
                bits[i] = (reply[2 + i / 8] & (1 << (i % 8))) != 0;
            return bits;
        }

        private static ushort[] Registers(byte[] reply, int count)
        {
            CheckByteCount(reply, count * 2);
            ushort[] values = new ushort[count];
            for (int i = 0; i < count; i++)
                values[i] = (ushort)((reply[2 + i * 2] << 8) | reply[3 + i * 2]);
            return values;
        }

        public bool[] ReadCoils(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadBits(1, slaveAddress, startAddress, numberOfPoints);
        }

        public bool[] ReadInputs(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadBits(2, slaveAddress, startAddress, numberOfPoints);
        }

        /// <summary>
        /// NModbus4 throws ArgumentException for this read and for ReadInputRegisters outside 1 to
        /// 125 registers; this stub sends any count unchecked.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return Registers(Execute(slaveAddress, Request(3, startAddress, numberOfPoints, null)), numberOfPoints);
        }

        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return Registers(Execute(slaveAddress, Request(4, startAddress, numberOfPoints, null)), numberOfPoints);
        }

        public void WriteSingleCoil(byte slaveAddress, ushort coilAddress, bool value)
        {
            Execute(slaveAddress, Request(5, coilAddress, (ushort)(value ? 0xFF00 : 0x0000), null));
        }

        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            Execute(slaveAddress, Request(6, registerAddress, value, null));
        }

        /// <summary>
        /// NModbus4 throws ArgumentNullException for null data and ArgumentException outside 1 to
        /// 123 registers. Here null data fails with NullReferenceException, and any other length
        /// goes to the slave unchecked.
        /// </summary>
        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            Execute(slaveAddress, Request(16, startAddress, (ushort)data.Length, data));
        }

        /// <summary>
        /// NModbus4 limits this call to 1 to 125 registers read and 1 to 121 registers written, and
        /// rejects null writeData with ArgumentNullException; this stub checks none of these.
        /// </summary>
        public ushort[] ReadWriteMultipleRegisters(byte slaveAddress, ushort startReadAddress, ushort numberOfPointsToRead, ushort startWriteAddress, ushort[] writeData)
        {
            byte[] write = Request(23, startWriteAddress, (ushort)writeData.Length, writeData);
            byte[] pdu = new byte[write.Length + 4];
            pdu[0] = 23;
            pdu[1] = (byte)(startReadAddress >> 8);
            pdu[2] = (byte)startReadAddress;
            pdu[3] = (byte)(numberOfPointsToRead >> 8);
            pdu[4] = (byte)numberOfPointsToRead;
            Array.Copy(write, 1, pdu, 5, write.Length - 1);
            return Registers(Execute(slaveAddress, pdu), numberOfPointsToRead);
        }

        public TResponse ExecuteCustomMessage<TResponse>(IModbusMessage request) where TResponse : IModbusMessage, new()
        {
            byte[] reply = Execute(request.SlaveAddress, request.ProtocolDataUnit);
            byte[] frame = new byte[reply.Length + 1];
            frame[0] = request.SlaveAddress;
            reply.CopyTo(frame, 1);
            TResponse response = new TResponse();
            response.Initialize(frame);
            return response;
        }
    }

    /// <summary>
    /// Modbus RTU: slave + PDU + CRC-16 (polynomial 0xA001, low byte first); the reply length follows from its
    /// function code.
    /// </summary>
    public class ModbusSerialMaster : ModbusMaster
    {
        private readonly SerialPort port;

        private ModbusSerialMaster(SerialPort port)
        {
            this.port = port;
        }

        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            return new ModbusSerialMaster(serialPort);
        }

        private static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        private void ReadExactly(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = port.Read(buffer, offset, count);
                if (n <= 0) throw new IOException("Serial port closed.");
                offset += n;
                count -= n;
            }
        }

        protected override byte[] Transact(byte slave, byte[] pdu)
        {
            byte[] frame = new byte[pdu.Length + 3];
            frame[0] = slave;
            pdu.CopyTo(frame, 1);
            ushort crc = Crc(frame, pdu.Length + 1);
            frame[pdu.Length + 1] = (byte)crc;
            frame[pdu.Length + 2] = (byte)(crc >> 8);
            port.DiscardInBuffer();
            port.Write(frame, 0, frame.Length);

            byte[] reply = new byte[256 + 5];
            ReadExactly(reply, 0, 3);
            int length;
            if ((reply[1] & 0x80) != 0) length = 5;
            else
            {
                switch (reply[1])
                {
                    case 1: case 2: case 3: case 4: case 23: length = reply[2] + 5; break;
                    case 5: case 6: case 15: case 16: length = 8; break;
                    case 22: length = 10; break;
                    default: throw new IOException("Unsupported function code in response.");
                }
            }
            ReadExactly(reply, 3, length - 3);
            crc = Crc(reply, length - 2);
            if (reply[length - 2] != (byte)crc || reply[length - 1] != (byte)(crc >> 8))
                throw new IOException("Response CRC check failed.");
            if (reply[0] != slave) throw new IOException("Response slave address does not match request.");
            byte[] result = new byte[length - 3];
            Array.Copy(reply, 1, result, 0, result.Length);
            return result;
        }

        public override void Dispose()
        {
            port.Close();
        }
    }

    /// <summary>
    /// Modbus TCP: MBAP header (transaction id, protocol 0, length, unit id) + PDU over the client's stream.
    /// </summary>
    public class ModbusIpMaster : ModbusMaster
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private ushort transactionId;

        private ModbusIpMaster(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        /// <summary>
        /// Throws InvalidOperationException when the client is not connected.
        /// </summary>
        public static ModbusIpMaster CreateIp(TcpClient tcpClient)
        {
            return new ModbusIpMaster(tcpClient);
        }

        private void ReadExactly(byte[] buffer, int count)
        {
            for (int offset = 0; offset < count; )
            {
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0) throw new IOException("Connection closed by the remote host.");
                offset += n;
            }
        }

        protected override byte[] Transact(byte slave, byte[] pdu)
        {
            transactionId++;
            byte[] frame = new byte[pdu.Length + 7];
            frame[0] = (byte)(transactionId >> 8);
            frame[1] = (byte)transactionId;
            frame[4] = (byte)((pdu.Length + 1) >> 8);
            frame[5] = (byte)(pdu.Length + 1);
            frame[6] = slave;
            pdu.CopyTo(frame, 7);
            stream.Write(frame, 0, frame.Length);

            byte[] header = new byte[7];
            while (true)
            {
                ReadExactly(header, 7);
                int length = (header[4] << 8) | header[5];
                if (length < 2) throw new IOException("Invalid MBAP length.");
                byte[] reply = new byte[length - 1];
                ReadExactly(reply, reply.Length);
                // A late reply to an earlier, timed-out request is skipped.
                if (((header[0] << 8) | header[1]) != transactionId) continue;
                if (header[6] != slave) throw new IOException("Response unit id does not match request.");
                return reply;
            }
        }

        public override void Dispose()
        {
            client.Close();
        }
    }
}
