using Modbus.Device;
using System;

using System.IO.Ports;                      // Para fijar el puerto serial
using System.Net;                           // Para fijar el puerto por TCP
using System.Net.Sockets;                   // Para fijar el socket al puerto TCP

using MQTTnet;
using MQTTnet.Extensions.ManagedClient;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Concurrent;

namespace ModbusInterface
{
    // Enum que define los posibles tipos de conexiones Modbus
    public enum ConnectionType
    {
        /// <summary>
        /// Members take implicit values 0 to 4 in declaration order, so reordering or inserting
        /// changes the number of every later member wherever one is cast or stored as an integer.
        /// </summary>
        SERIAL_CONNECTION,                  // Conexión por puerto serial
        TCP_CONNECTION,                     // Conexión TCP por Router
        BLUETOOTH_CONNECTION,               // Conexión Bluetooth
        TELEMETRY_CONNECTION,               // Conexión Telitel
        /// <summary>
        /// New kinds added after this member keep existing values unchanged.
        /// </summary>
        MQTT_CONNECTION,                    // Conexión MQTT
    }
}
