/*
 * Builds Modbus request frames, sends them over a Bluetooth Low Energy link held in the shared
 * FormMain.bleClient, and decodes the replies. The class holds no state of its own, so Connect
 * must succeed before any read or write. Every request goes through SendCommand, which writes the
 * frame and reads the answer from one fixed characteristic after a 100 ms pause. Each public
 * request method assembles the slave address, the function code and big-endian fields with
 * GetHighByte and GetLowByte, then checks that the reply echoes the slave and function code. A
 * null reply raises an exception; a mismatched reply makes the read methods return null and the
 * write methods throw "Bad message".
 */
using System;
using System.Collections.Generic;
using nsoftware.IPWorksBLE;

namespace Configuracion
{
    //Comandos Modbus
    public class ModbusBluetooth
    {
        //Enumeracion de Comandos Modbus
        private enum ModbusFunction : byte
        {
            ReadCoil = 1,               //Lectura de Coils       
            ReadInput = 2,              //Lectura de Inputs
            ReadHoldingRegisters = 3,   //Lectura de Holding Registers
            ReadInputRegisters = 4,     //Lectura de Input Registers
            WriteSingleCoil = 5,        //Escritura de Coils
            WriteSingleRegister = 6,    //Escritura de Holding Register
            WriteMultipleCoils = 15,    //Escritura de multiples Coils
            WriteMultipleRegisters = 16,//Escritura de multiples Holding Registers
            MaskWriteRegister = 22,     //Escritura con mascara de Holding Register
            ReadWriteMultipleRegisters = 23 //Lectura/Escritura de multiples Holding Registers
        }
        /// <summary>
        /// Any exception from connecting or discovery is swallowed and turned into false, so the
        /// caller learns only that it failed, not why.
        /// </summary>
        public bool Connect(string deviceID)
        {
            try
            {
                FormMain.bleClient.Connect(deviceID);
                // Runs service discovery for this UUID right after connecting; if discovery
                // throws, Connect reports false even though the connection call itself succeeded.
                FormMain.bleClient.Discover("0000ABF0-0000-1000-8000-00805F9B34FB", "", true, "");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Closes the link opened by Connect; every request uses this same shared client, so none
        /// will work until Connect is called again.
        /// </summary>
        public void Disconnect()
        {
            FormMain.bleClient.Disconnect();
        }

        /// <summary>
        /// Writes the frame, waits a fixed 100 ms, then reads the characteristic's current value as
        /// the reply; callers treat a null result as an unreachable device.
        /// </summary>
        private byte[] SendCommand(byte[] command)
        {
            FormMain.bleClient.PostValue("002800000000", "002800290000", command);
            System.Threading.Thread.Sleep(100);
            return FormMain.bleClient.ReadValue("002800000000", "002800290000", "");
        }

        /// <summary>
        /// The request is six bytes: slave, function 2, start address and input count, each high
        /// byte first; e.g. slave 1, address 0x0013 and 10 inputs give 01 02 00 13 00 0A.
        /// </summary>
        public bool[] ReadInputs(byte slave, ushort address, ushort length)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.ReadInput);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));
            bytes.Add(GetHighByte(length));
            bytes.Add(GetLowByte(length));

            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            // A reply whose function byte differs, including a Modbus exception reply where the
            // function code has its high bit set, yields null rather than an exception.
            if (response[0] != slave || response[1] != (byte)ModbusFunction.ReadInput)
            {
                return null;
            }
            bool[] result = new bool[length];
            // Data starts at index 3, after slave, function and byte count; bitCounter walks
            // positions 0 to 7 of each data byte before index moves on, so 10 inputs use positions
            // 0–7 of response[3] and 0–1 of response[4].
            int index = 3;
            int bitCounter = 0;
            for (int i = 0; i < length; i++)
            {
                result[i] = FormMain.Bit(response[index], bitCounter);
                bitCounter++;
                if (bitCounter == 8)
                {
                    bitCounter = 0;
                    index++;
                }
            }

            return result;
        }

        /// <summary>
        /// Same frame layout and bit unpacking as ReadInputs, but with function code 1.
        /// </summary>
        public bool[] ReadCoils(byte slave, ushort address, ushort length)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.ReadCoil);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));
            bytes.Add(GetHighByte(length));
            bytes.Add(GetLowByte(length));

            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            if (response[0] != slave || response[1] != (byte)ModbusFunction.ReadCoil)
            {
                return null;
            }

            bool[] result = new bool[length];
            int index = 3;
            int bitCounter = 0;
            for (int i = 0; i < length; i++)
            {
                result[i] = FormMain.Bit(response[index], bitCounter);
                bitCounter++;
                if (bitCounter == 8)
                {
                    bitCounter = 0;
                    index++;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns length registers decoded big-endian from the reply, or null when the echo or the
        /// byte count does not match.
        /// </summary>
        public ushort[] ReadInputRegisters(byte slave, ushort address, ushort length)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.ReadInputRegisters);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));
            bytes.Add(GetHighByte(length));
            bytes.Add(GetLowByte(length));

            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            // The byte count at response[2] must be exactly two per register, so 3 registers need
            // 6; this ties the copy below to the count the device declared.
            if (response[0] != slave ||
                response[1] != (byte)ModbusFunction.ReadInputRegisters ||
                		response[2] != length * 2)
            {
                return null;
            }

            byte[] raw = new byte[length * 2];

            // Copies only the data bytes that follow the three header bytes (slave, function, byte
            // count).
            Array.Copy(response, 3, raw, 0, length * 2);

            return ByteToUshort(raw);
        }

        /// <summary>
        /// Identical to ReadInputRegisters except for function code 3.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slave, ushort address, ushort length)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.ReadHoldingRegisters);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));
            bytes.Add(GetHighByte(length));
            bytes.Add(GetLowByte(length));

            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            if (response[0] != slave ||
                response[1] != (byte)ModbusFunction.ReadHoldingRegisters ||
                response[2] != length * 2)
            {
                return null;
            }

            byte[] raw = new byte[length * 2];

            Array.Copy(response, 3, raw, 0, length * 2);

            return ByteToUshort(raw);
        }

        /// <summary>
        /// The frame is slave, function 5, address, then the two-byte coil value; only the reply's
        /// slave and function bytes are checked.
        /// </summary>
        public void WriteSingleCoil(byte slave, ushort address, bool value)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.WriteSingleCoil);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));

            // Coil ON is sent as FF 00 and OFF as 00 00.
            if (value)
            {
                bytes.Add(255);
                bytes.Add(0);
            }
            else
            {
                bytes.Add(0);
                bytes.Add(0);
            }

            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (response[0] != slave || response[1] != (byte)ModbusFunction.WriteSingleCoil)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// Frame layout for address 0x0010 and data {1, 2}: slave, 10h, 00 10, 00 02 (register
        /// count), 04 (byte count), 00 01, 00 02.
        /// </summary>
        public void WriteMultipleRegisters(byte slave, ushort address, ushort[] data)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.WriteMultipleRegisters);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));
            bytes.Add(GetHighByte((ushort)data.Length));
            bytes.Add(GetLowByte((ushort)data.Length));
            // The byte count field is a single byte, so data.Length * 2 is cast down; e.g. 130
            // registers give 260, which is stored as 4.
            bytes.Add((byte)(data.Length * 2));
            for (int i = 0; i < data.Length; i++)
            {
                bytes.Add(GetHighByte(data[i]));
                bytes.Add(GetLowByte(data[i]));
            }

            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (response[0] != slave || response[1] != (byte)ModbusFunction.WriteMultipleRegisters)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// The value goes out as two bytes, high first; a reply that echoes the slave and function
        /// 6 counts as success, and its echoed value is not compared.
        /// </summary>
        public void WriteSingleRegister(byte slave, ushort address, ushort value)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.WriteSingleRegister);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));
            bytes.Add(GetHighByte(value));
            bytes.Add(GetLowByte(value));

            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (response[0] != slave || response[1] != (byte)ModbusFunction.WriteSingleRegister)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// Sends the AND mask, then the OR mask; under Modbus function 22 the device sets the
        /// register to (current AND and) OR (or AND NOT and), so with and = 0xFF00 and or = 0x0012,
        /// 0xABCD becomes 0xAB12.
        /// </summary>
        public void MaskWriteRegister(byte slave, ushort address, ushort and, ushort or)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.MaskWriteRegister);
            bytes.Add(GetHighByte(address));
            bytes.Add(GetLowByte(address));
            bytes.Add(GetHighByte(and));
            bytes.Add(GetLowByte(and));
            bytes.Add(GetHighByte(or));
            bytes.Add(GetLowByte(or));
            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }
            if (response[0] != slave || response[1] != (byte)ModbusFunction.MaskWriteRegister)
            {
                throw new Exception("Bad message");
            }
        }

        /// <summary>
        /// Read fields come before write fields in the frame: read address, read count, write
        /// address, write count, byte count, then the write data; the reply carries only the
        /// registers read, checked against length_to_read * 2.
        /// </summary>
        public ushort[] ReadWriteMultipleRegisters(byte slave, ushort read_address, ushort length_to_read,
                                                                ushort write_address, ushort[] write_data)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(slave);
            bytes.Add((byte)ModbusFunction.ReadWriteMultipleRegisters);
            bytes.Add(GetHighByte(read_address));
            bytes.Add(GetLowByte(read_address));
            bytes.Add(GetHighByte(length_to_read));
            bytes.Add(GetLowByte(length_to_read));
            bytes.Add(GetHighByte(write_address));
            bytes.Add(GetLowByte(write_address));
            bytes.Add(GetHighByte((ushort)write_data.Length));
            bytes.Add(GetLowByte((ushort)write_data.Length));
            bytes.Add((byte)(write_data.Length * 2));
            for (int i = 0; i < write_data.Length; i++)
            {
                bytes.Add(GetHighByte(write_data[i]));
                bytes.Add(GetLowByte(write_data[i]));
            }
            byte[] response = SendCommand(bytes.ToArray());
            if (response == null)
            {
                throw new Exception("Device is offline or wrong DeviceID");
            }

            if (response[0] != slave ||
                response[1] != (byte)ModbusFunction.ReadWriteMultipleRegisters ||
                response[2] != length_to_read * 2)
            {
                return null;
            }

            byte[] raw = new byte[length_to_read * 2];

            Array.Copy(response, 3, raw, 0, length_to_read * 2);

            return ByteToUshort(raw);
        }

        /// <summary>
        /// Pairs bytes big-endian, first byte high: {0x01, 0x02, 0xFF, 0x00} gives {258, 65280}; an
        /// odd length returns null and an empty array returns an empty result.
        /// </summary>
        public static ushort[] ByteToUshort(byte[] data)
        {
            if (data.Length % 2 != 0)
            {
                return null;
            }
            ushort[] result = new ushort[data.Length / 2];
            for (int i = 0; i < data.Length; i += 2)
            {
                result[i / 2] = (ushort)(data[i + 1] + (data[i] << 8));
            }

            return result;
        }

        /// <summary>
        /// Masking with 0xFF keeps the value within byte range, so Convert.ToByte cannot overflow;
        /// 0x1234 gives 0x34.
        /// </summary>
        public static byte GetLowByte(ushort data)
        {
            return Convert.ToByte(data & 0xFF);
        }

        /// <summary>
        /// Keeps bits 8–15 and shifts them down: 0x1234 gives 0x12.
        /// </summary>
        public static byte GetHighByte(ushort data)
        {
            return Convert.ToByte((data & 0xFF00) >> 8);
        }
    }
}
