/*
 * Builds and parses a Modbus mask-write-register request so it can be sent through the Modbus
 * library as a custom message. The constructor stores the slave, register address and both masks.
 * ProtocolDataUnit and MessageFrame serialize these fields into bytes on each read, and Initialize
 * does the reverse from a received frame.
 */
using Modbus.Message;
using System;
using System.Collections.Generic;
using System.Net;

namespace ModbusInterface
{
    public class CustomMaskWriteRequest : IModbusMessage
    {
        // Atributes
        private byte function_code;
        private byte slave_address;
        private ushort address;
        private ushort and_mask;
        private ushort or_mask;
        private ushort transaction_id;

        /// <summary>
        /// Leaves every field zero, function code included, until Initialize fills them from a
        /// frame.
        /// </summary>
        public CustomMaskWriteRequest() { }

        public CustomMaskWriteRequest(byte slave, ushort address, ushort and_mask, ushort or_mask)
        {
            // 22 is the Modbus function code for mask write register.
            function_code = 22;
            slave_address = slave;
			this.address = address;
			this.and_mask = and_mask;
			this.or_mask = or_mask;
        }

        public byte FunctionCode
        {
            get { return function_code; }
            set { function_code = value; }
        }

        public byte[] MessageFrame
        {
            get
            {
                List<byte> bytes = new List<byte>() { SlaveAddress };
                bytes.AddRange(ProtocolDataUnit);
                return bytes.ToArray();
            }
        }

        public byte[] ProtocolDataUnit
        {
            get
            {
                List<byte> bytes = new List<byte> { this.FunctionCode };
                // Casting to short keeps the bit pattern, and HostToNetworkOrder makes it
                // big-endian, so address 0x0102 is emitted as 0x01 then 0x02; both masks follow in
                // the same way.
                bytes.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)address)));
                bytes.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)and_mask)));
                bytes.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)or_mask)));
                return bytes.ToArray();
            }
        }
        public byte SlaveAddress
        {
            get { return slave_address; }
            set { slave_address = value; }
        }

        public ushort TransactionId
        {
            get { return transaction_id; }
            set { transaction_id = value; }
        }

        public void Initialize(byte[] frame)
        {
            if (frame == null) throw new ArgumentNullException("frame");
            // A valid frame is exactly 8 bytes: slave, function code, then three two-byte fields
            // at offsets 2, 4 and 6.
            if (frame.Length != 8) throw new System.FormatException("Message frame does not contain enough bytes.");
            SlaveAddress = frame[0];
            FunctionCode = frame[1];
            address = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, 2));
            and_mask = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, 4));
            or_mask = (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, 6));
        }
    }
}
