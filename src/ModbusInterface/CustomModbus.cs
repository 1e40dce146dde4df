/*
 * Wraps one Modbus connection that can run over a serial RTU port, TCP, Bluetooth, a telemetry
 * service or MQTT, and offers the same read and write calls for all of them. Every public method
 * switches on connection.connection_type and forwards to the transport object that BeginConnect
 * created for that type; the other transport fields stay null. Callers fill in connection, call
 * BeginConnect, poll WaitForConnection until it stops returning 1, then read and write, and
 * finally call Disconnect. Block register reads and multi-register writes are split into chunks
 * sized by GetMaxBlockSize, and asynchronous transports are waited on so every call returns
 * synchronously.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using Modbus.Device;
using Configuracion;

namespace ModbusInterface
{
    public class CustomModbus
	{
		// Firmware Version
		public int firmwareVersion;

		// State variables
		private SerialPort serial_port;
        /// <summary>
        /// Set only for TCP; created in BeginConnect and wrapped by modbus_tcp once
        /// WaitForConnection sees the connect finish.
        /// </summary>
        private TcpClient tcp_port;
        /// <summary>
        /// Only one of these transport fields is assigned, the one matching the connection type at
        /// BeginConnect time; calling a method for another type dereferences a null field.
        /// </summary>
        private ModbusSerialMaster modbus_serial;
        private ModbusIpMaster modbus_tcp;
        private ModbusTelemetry modbus_telemetry;
        private ModbusBluetooth modbus_bluetooth;
		private ModbusMQTT modbus_mqtt;
		/// <summary>
		/// Handle of the pending TcpClient.BeginConnect; WaitForConnection polls it, so it must not
		/// be null when the type is TCP.
		/// </summary>
		private IAsyncResult connectResult;

        //
        // Connection 
        //
        public ConnectionConfiguration connection = new ConnectionConfiguration();

		public CustomModbus() { }

        //
        // Tell if the TCP client is connected
        //
        public bool IsTCPConnected()
        {
            // Each part is checked in turn, so a client that was never created or whose socket is
            // gone reports false instead of throwing.
            if (tcp_port != null && tcp_port.Client != null && tcp_port.Connected) return true;
            else return false;
        }

        //
        // Get the maximum block size readable
        //
        private int GetMaxBlockSize()
        {
            // The returned count is how many registers one request may carry, and the chunked read
            // and write loops below step by it; an unrecognized type yields 0.
            switch (connection.connection_type)
            {
                case ConnectionType.BLUETOOTH_CONNECTION:
                    return 60;
                case ConnectionType.SERIAL_CONNECTION:
                case ConnectionType.TCP_CONNECTION:
                    return 100;
                case ConnectionType.TELEMETRY_CONNECTION:
                    return 500;
                case ConnectionType.MQTT_CONNECTION:
                    return 500;
                default:
                    return 0;
            }
        }

        //
        // Begin a connection
        //
        public bool BeginConnect()
        {
            // Returns whether the link was started; only TCP finishes later, through
            // WaitForConnection.
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    try
                    {
                        serial_port = new SerialPort(connection.serial_port);
                        serial_port.BaudRate = connection.baud_rate;
                        serial_port.DataBits = 8;
                        // A parity value other than 0, 1 or 2 leaves the SerialPort default
                        // unchanged.
                        switch (connection.parity)
                        {
                            case 0:
                                serial_port.Parity = Parity.None;
                                break;
                            case 1:
                                serial_port.Parity = Parity.Even;
                                break;
                            case 2:
                                serial_port.Parity = Parity.Odd;
                                break;
                        }
                        serial_port.StopBits = StopBits.One;
                        serial_port.ReadTimeout = 1000;
                        serial_port.WriteTimeout = 1000;
                        // Any exception from creating or opening the port, such as a bad port
                        // name, is caught below and turns into false.
                        serial_port.Open();
                        modbus_serial = ModbusSerialMaster.CreateRtu(serial_port);
                        return true;
                    }
                    catch { return false; }

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    IPAddress addr;
                    // The address is only checked for format; the original string is what gets
                    // passed to BeginConnect.
                    if (!IPAddress.TryParse(connection.ip, out addr)) return false;
                    tcp_port = new TcpClient();
                    // Starts the connect without blocking and returns true at once; success or
                    // failure is only known after WaitForConnection.
                    connectResult = tcp_port.BeginConnect(connection.ip, connection.port, null, null);
                    return true;

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    modbus_bluetooth = new ModbusBluetooth();
                    return modbus_bluetooth.Connect(connection.device_id);

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    modbus_telemetry = new ModbusTelemetry();
                    // Blocks on the asynchronous connect by reading Result, so this call waits
                    // until the telemetry service answers.
                    return modbus_telemetry.ConnectAsync(connection.url, connection.username, connection.password, connection.device).Result;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    modbus_mqtt = new ModbusMQTT();
                    // Blocks on the MQTT connect the same way; the broker port comes from the same
                    // port field that TCP uses.
                    return modbus_mqtt.ConnectAsync(connection.url, connection.port, connection.topic, connection.format, connection.username, connection.password).Result;

                //
                // Unknown port
                //
                default:
                    return false;
            }
        }

        //
        // Wait for a connection
        //
        public int WaitForConnection()
		{
			// Return codes are 0 when ready, 1 while a TCP connect is still pending, and -1 on
			// failure or an unknown type.
			switch (connection.connection_type)
			{
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    return 0;

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                        // IsCompleted is also true when the connect failed, so completion alone
                        // does not mean connected; a failure shows up as an exception caught
                        // below.
                        if (!connectResult.IsCompleted) return 1;
                        try
                        {
						    modbus_tcp = ModbusIpMaster.CreateIp(tcp_port);
						    // Reads on the TCP link give up after 6000 ms.
						    tcp_port.ReceiveTimeout = 6000;
						    // Lingering enabled with a zero timeout makes Close reset the socket
						    // immediately instead of waiting for unsent data.
						    tcp_port.LingerState = new LingerOption(true, 0);
                            return 0;
                        }
						catch { return -1; }

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    // Bluetooth, telemetry and MQTT connected synchronously inside BeginConnect,
                    // so there is nothing left to wait for.
                    return 0;

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    return 0;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    return 0;

                //
                // Unknown port
                //
                default:
                    return -1;
            }
        }

        //
        // Get local IP
        //
        public string GetLocalIP()
        {
            // Returns null whenever the TCP client is absent or not connected, including for every
            // non-TCP connection type.
            if (tcp_port != null && tcp_port.Client != null && tcp_port.Connected)
                return ((IPEndPoint)tcp_port.Client.LocalEndPoint).Address.ToString();
            else return null;
        }

        //
        // Disconnect a connection
        //
        public int Disconnect()
		{
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    // Only the port is closed; modbus_serial keeps its reference, so a new
                    // BeginConnect is needed before further calls.
                    if (serial_port != null) serial_port.Close();
                    return 0;

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    // The client is closed only while still connected, but the Modbus master is
                    // disposed either way when one was created.
                    if (tcp_port != null && tcp_port.Client != null && tcp_port.Connected)
                        tcp_port.Close();
                    if (modbus_tcp != null)
                        modbus_tcp.Dispose();
                    return 0;

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    // Relies on BeginConnect having created modbus_bluetooth for this type.
                    modbus_bluetooth.Disconnect();
                    return 0;

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    // Telemetry keeps no open resource here, so disconnecting only reports
                    // success.
                    return 0;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    // The MQTT client's Dispose result is passed straight back as this method's
                    // return code.
                    return modbus_mqtt.Dispose();

                //
                // Unknown port
                //
                default:
                    return -1;
            }
        }

        //
        // Read inputs
        //
        public bool[] ReadInputs(byte slave, ushort address, ushort length)
		{
            // The whole length goes out in one request with no chunking; an unknown type returns
            // null.
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    return modbus_serial.ReadInputs(slave, address, length);

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    return modbus_tcp.ReadInputs(slave, address, length);

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    return modbus_bluetooth.ReadInputs(slave, address, length);

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    // Result blocks until the asynchronous read completes.
                    return modbus_telemetry.ReadInputs(slave, address, length).Result;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    return modbus_mqtt.ReadInputs(slave, address, length).Result;

                //
                // Unknown port
                //
                default:
                    return null;
            }
        }

        //
        // Read coils
        //
        public bool[] ReadCoils(byte slave, ushort address, ushort length)
		{
            // Same dispatch as ReadInputs: one unchunked request, blocking on the async
            // transports, null for an unknown type.
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    return modbus_serial.ReadCoils(slave, address, length);

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    return modbus_tcp.ReadCoils(slave, address, length);

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    return modbus_bluetooth.ReadCoils(slave, address, length);

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    return modbus_telemetry.ReadCoils(slave, address, length).Result;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    return modbus_mqtt.ReadCoils(slave, address, length).Result;

                //
                // Unknown port
                //
                default:
                    return null;
            }
        }

        //
        // Read input registers
        //
        public ushort[] ReadInputRegisters(byte slave, ushort address, ushort length)
		{
            // A length of 0 gives an empty array and sends no request.
            ushort[] values = new ushort[length];
            // Example over TCP with a block size of 100 and length 250: requests cover offsets 0,
            // 100 and 200 with lengths 100, 100 and 50, each copied into values at its offset i.
            for (int i = 0; i < length; i += GetMaxBlockSize())
            {
                int part_length = length - i;
                if (part_length > GetMaxBlockSize()) part_length = GetMaxBlockSize();
                switch (connection.connection_type)
                {
                    //
                    // Serial Port
                    //
                    case ConnectionType.SERIAL_CONNECTION:
                        // The start address advances by i with each chunk, so chunk k reads
                        // registers address + i onward.
                        modbus_serial.ReadInputRegisters(slave, (ushort)(address + i), (ushort)part_length).CopyTo(values, i);
                        break;

                    //
                    // TCP port
                    //
                    case ConnectionType.TCP_CONNECTION:
                        modbus_tcp.ReadInputRegisters(slave, (ushort)(address + i), (ushort)part_length).CopyTo(values, i);
                        break;

                    //
                    // Bluetooth port
                    //
                    case ConnectionType.BLUETOOTH_CONNECTION:
                        modbus_bluetooth.ReadInputRegisters(slave, (ushort)(address + i), (ushort)part_length).CopyTo(values, i);
                        break;

                    //
                    // Telemetry port
                    //
                    case ConnectionType.TELEMETRY_CONNECTION:
                        modbus_telemetry.ReadInputRegisters(slave, (ushort)(address + i), (ushort)part_length).Result.CopyTo(values, i);
                        break;

                    //
                    // MQTT port
                    //
                    case ConnectionType.MQTT_CONNECTION:
                        modbus_mqtt.ReadInputRegisters(slave, (ushort)(address + i), (ushort)part_length).Result.CopyTo(values, i);
                        break;
                }
            }
            // Elements stay 0 for chunks that no case handled.
            return values;
        }

        //
        // Read holding registers
        //
        public ushort[] ReadHoldingRegisters(byte slave, ushort address, ushort length)
        {
            // Works like ReadInputRegisters; over Bluetooth, with a block size of 60, a length of
            // 130 is read as 60, 60 and 10 registers.
            ushort[] values = new ushort[length];
            for (int i = 0; i < length; i += GetMaxBlockSize())
            {
                int part_length = length - i;
                if (part_length > GetMaxBlockSize()) part_length = GetMaxBlockSize();
                switch (connection.connection_type)
                {
                    //
                    // Serial Port
                    //
                    case ConnectionType.SERIAL_CONNECTION:
                        // Each chunk is a separate Modbus transaction, so registers in different
                        // chunks may be read at slightly different moments.
                        modbus_serial.ReadHoldingRegisters(slave, (ushort)(address + i), (ushort)part_length).CopyTo(values, i);
                        break;

                    //
                    // TCP port
                    //
                    case ConnectionType.TCP_CONNECTION:
                        modbus_tcp.ReadHoldingRegisters(slave, (ushort)(address + i), (ushort)part_length).CopyTo(values, i);
                        break;

                    //
                    // Bluetooth port
                    //
                    case ConnectionType.BLUETOOTH_CONNECTION:
                        modbus_bluetooth.ReadHoldingRegisters(slave, (ushort)(address + i), (ushort)part_length).CopyTo(values, i);
                        break;

                    //
                    // Telemetry port
                    //
                    case ConnectionType.TELEMETRY_CONNECTION:
                        modbus_telemetry.ReadHoldingRegisters(slave, (ushort)(address + i), (ushort)part_length).Result.CopyTo(values, i);
                        break;

                    //
                    // MQTT port
                    //
                    case ConnectionType.MQTT_CONNECTION:
                        modbus_mqtt.ReadHoldingRegisters(slave, (ushort)(address + i), (ushort)part_length).Result.CopyTo(values, i);
                        break;
                }
            }
            return values;
        }

        /// <summary>
        /// Writes one coil with no chunking; an unrecognized connection type does nothing and
        /// raises no error.
        /// </summary>
        public void WriteSingleCoil(byte slave, ushort address, bool data)
		{
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    modbus_serial.WriteSingleCoil(slave, address, data);
                    break;

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    modbus_tcp.WriteSingleCoil(slave, address, data);
                    break;

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    modbus_bluetooth.WriteSingleCoil(slave, address, data);
                    break;

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    // Wait blocks until the asynchronous write completes.
                    modbus_telemetry.WriteSingleCoil(slave, address, data).Wait();
                    break;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    modbus_mqtt.WriteSingleCoil(slave, address, data).Wait();
                    break;
            }
        }

        /// <summary>
        /// Splits data into blocks of at most GetMaxBlockSize registers; over serial, with a block
        /// size of 100, 230 values go out as writes of 100, 100 and 30 at address, address + 100
        /// and address + 200.
        /// </summary>
        public void WriteMultipleRegisters(byte slave, ushort address, ushort[] data)
		{
			ushort[] bloc;
            // An empty array sends no write.
            for (int i = 0; i < data.Length; i += GetMaxBlockSize())
            {
                int part_length = data.Length - i;
                // The last block is sized to what remains, so no padding values are written past
                // the end of data.
                if (part_length < GetMaxBlockSize())
                {
                    bloc = new ushort[part_length];
                    Array.Copy(data, i, bloc, 0, part_length);
                }
                else
                {
                    bloc = new ushort[GetMaxBlockSize()];
                    Array.Copy(data, i, bloc, 0, GetMaxBlockSize());
                }
                // Blocks are written in order, and each is its own transaction, so a failure
                // partway leaves the earlier blocks already written.
                switch (connection.connection_type)
                {
                    //
                    // Serial Port
                    //
                    case ConnectionType.SERIAL_CONNECTION:
                        modbus_serial.WriteMultipleRegisters(slave, (ushort)(address + i), bloc);
                        break;

                    //
                    // TCP port
                    //
                    case ConnectionType.TCP_CONNECTION:
                        modbus_tcp.WriteMultipleRegisters(slave, (ushort)(address + i), bloc);
                        break;

                    //
                    // Bluetooth port
                    //
                    case ConnectionType.BLUETOOTH_CONNECTION:
                        modbus_bluetooth.WriteMultipleRegisters(slave, (ushort)(address + i), bloc);
                        break;

                    //
                    // Telemetry port
                    //
                    case ConnectionType.TELEMETRY_CONNECTION:
                        modbus_telemetry.WriteMultipleRegisters(slave, (ushort)(address + i), bloc).Wait();
                        break;

                    //
                    // MQTT port
                    //
                    case ConnectionType.MQTT_CONNECTION:
                        modbus_mqtt.WriteMultipleRegisters(slave, (ushort)(address + i), bloc).Wait();
                        break;
                }
            }
        }

        /// <summary>
        /// One register, one request; an unrecognized connection type does nothing.
        /// </summary>
        public void WriteSingleRegister(byte slave, ushort registerAddress, ushort value)
		{
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    modbus_serial.WriteSingleRegister(slave, registerAddress, value);
                    break;

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    modbus_tcp.WriteSingleRegister(slave, registerAddress, value);
                    break;

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    modbus_bluetooth.WriteSingleRegister(slave, registerAddress, value);
                    break;

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    modbus_telemetry.WriteSingleRegister(slave, registerAddress, value).Wait();
                    break;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    modbus_mqtt.WriteSingleRegister(slave, registerAddress, value).Wait();
                    break;
            }
        }

        public void MaskWriteRegister(byte slave, ushort address, ushort and, ushort or)
		{
			// The request object is built for every type, but only the serial and TCP branches
			// send it; the other transports receive the masks directly.
			CustomMaskWriteRequest request = new CustomMaskWriteRequest(slave, address, and, or);
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    // Sent as a custom message because the serial and TCP masters are given a
                    // hand-built mask-write frame instead of a dedicated call.
                    modbus_serial.ExecuteCustomMessage<CustomMaskWriteRequest>(request);
                    break;

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    modbus_tcp.ExecuteCustomMessage<CustomMaskWriteRequest>(request);
                    break;

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    // Under the Modbus mask-write rule the device stores (current AND and) OR (or
                    // AND NOT and); for example, current 0x00F0 with and 0x000F and or 0x0003
                    // gives 0x0003.
                    modbus_bluetooth.MaskWriteRegister(slave, address, and, or);
                    break;

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    modbus_telemetry.MaskWriteRegister(slave, address, and, or).Wait();
                    break;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    modbus_mqtt.MaskWriteRegister(slave, address, and, or).Wait();
                    break;
            }
        }

        public ushort[] ReadWriteMultipleRegisters(byte slave, ushort startReadAddress, ushort numberOfPointsToRead, ushort startWriteAddress, ushort[] writeData)
		{
            // Nothing here is chunked, so the read count and the write data must each fit in a
            // single request for the chosen transport.
            switch (connection.connection_type)
            {
                //
                // Serial Port
                //
                case ConnectionType.SERIAL_CONNECTION:
                    // Write data
                    modbus_serial.WriteMultipleRegisters(slave, startWriteAddress, writeData);
                    // Return read data
                    return modbus_serial.ReadHoldingRegisters(slave, startReadAddress, numberOfPointsToRead);

                //
                // TCP port
                //
                case ConnectionType.TCP_CONNECTION:
                    // TCP sends the combined read/write request, while serial sends two separate
                    // requests.
                    return modbus_tcp.ReadWriteMultipleRegisters(slave, startReadAddress, numberOfPointsToRead, startWriteAddress, writeData);

                //
                // Bluetooth port
                //
                case ConnectionType.BLUETOOTH_CONNECTION:
                    return modbus_bluetooth.ReadWriteMultipleRegisters(slave, startReadAddress, numberOfPointsToRead, startWriteAddress, writeData);

                //
                // Telemetry port
                //
                case ConnectionType.TELEMETRY_CONNECTION:
                    return modbus_telemetry.ReadWriteMultipleRegisters(slave, startReadAddress, numberOfPointsToRead, startWriteAddress, writeData).Result;

                //
                // MQTT port
                //
                case ConnectionType.MQTT_CONNECTION:
                    return modbus_mqtt.ReadWriteMultipleRegisters(slave, startReadAddress, numberOfPointsToRead, startWriteAddress, writeData).Result;

                //
                // Unknown port
                //
                default:
                    // An unrecognized connection type returns null without touching any transport.
                    return null;
            }
        }
    }
}
