// Command line of the controller stand-in: reads the options, starts every endpoint and runs until killed.
using System;
using System.IO.Ports;
using System.Threading;

namespace RtuSimulator
{
    static class Program
    {
        static int Main(string[] args)
        {
            SimulatorOptions o = new SimulatorOptions();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--tcp-port": o.TcpPort = int.Parse(value); break;
                    case "--serial": o.Serial = value; break;
                    case "--baud": o.Baud = int.Parse(value); break;
                    case "--parity": o.Parity = (Parity)Enum.Parse(typeof(Parity), value, true); break;
                    case "--http-port": o.HttpPort = int.Parse(value); break;
                    case "--mqtt-host": o.MqttHost = value; break;
                    case "--mqtt-port": o.MqttPort = int.Parse(value); break;
                    case "--mqtt-topic": o.MqttTopic = value; break;
                    case "--ble-port": o.BlePort = int.Parse(value); break;
                    case "--firmware": o.Firmware = int.Parse(value); break;
                    case "--code": o.Code = value; break;
                    case "--name": o.Name = value; break;
                    case "--user": o.User = value; break;
                    case "--password": o.Password = value; break;
                    case "--device": o.Device = value; break;
                    default:
                        Console.Error.WriteLine("Unknown option " + args[i] + " (a port of 0 turns that endpoint off)");
                        return 1;
                }
            }
            Simulator simulator = new Simulator(o);
            simulator.Start();
            Console.WriteLine("RTU simulator: Modbus TCP 127.0.0.1:" + o.TcpPort + ", HTTP http://127.0.0.1:" + o.HttpPort
                + ", BLE 127.0.0.1:" + o.BlePort + ", MQTT " + o.MqttHost + ":" + o.MqttPort + " topic " + o.MqttTopic
                + ", serial " + (o.Serial ?? "off") + ", firmware " + o.Firmware);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
