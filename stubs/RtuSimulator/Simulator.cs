// Stand-in for the RTU controller: its register image (addresses from src/Mapa/Mapa.cs) and the Modbus
// function codes, shared by every endpoint in Endpoints.cs. It also does what the tool waits for from the
// device: script state follows the run register, the log pointer, the apply registers and the firmware fetch.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Text;
using System.Threading;
using M = Mapa.Mapa;

namespace RtuSimulator
{
    public class SimulatorOptions
    {
        public int TcpPort = 5020;
        public string Serial;
        public int Baud = 9600;
        public Parity Parity = Parity.None;
        public int HttpPort = 8080;
        public string MqttHost = "127.0.0.1";
        public int MqttPort = 1883;
        public string MqttTopic = "rtu/modbus";
        public int BlePort = 5024;
        public int Firmware = M.FIRMWARE_VERSION;
        public string Code = "";
        public string Name = "RTU-SIM";
        public string User = "operator";
        public string Password = "rtu-sim";
        public string Device = "rtu-sim";
    }

    /// <summary>
    /// One register image behind all endpoints. Endpoints with a port of 0 (or no serial path / MQTT host)
    /// are not started. Lock Lock while changing the public arrays from another thread.
    /// </summary>
    public partial class Simulator : IDisposable
    {
        static readonly int[] ApplyRegisters =
        {
            M.HR_MODBUS_APPLY_CHANGES, M.HR_WIFI_AP_APPLY_CHANGES, M.HR_WIFI_STA_APPLY_CHANGES, M.HR_MODEM_APPLY_CHANGES,
            M.HR_MQTT_APPLY_CHANGES, M.HR_NTP_APPLY_CHANGES, M.HR_SERIAL_APPLY_CHANGES, M.HR_SCRIPT_APPLY_CHANGES,
            M.HR_IO_APPLY_CHANGES, M.HR_SMS_APPLY_CHANGES, M.HR_BT_APPLY_CHANGES, M.HR_SOFTWARE_INFO_APPLY_CHANGES,
            M.HR_LOGIN_APPLY_CHANGES, M.HR_LORA_APPLY_CHANGES
        };

        public readonly SimulatorOptions Options;
        public readonly object Lock = new object();
        public readonly bool[] Coils = new bool[65536];
        public readonly bool[] Inputs = new bool[65536];
        public readonly ushort[] InputRegisters = new ushort[65536];
        public readonly ushort[] HoldingRegisters = new ushort[65536];
        /// <summary>Log records, 16 registers each in the layout of HR10..25. IR60..61 hold the count.</summary>
        public readonly List<ushort[]> Log = new List<ushort[]>();
        /// <summary>Apply registers written with 1, in order (the register is cleared back to 0).</summary>
        public readonly List<int> Applied = new List<int>();
        public int FirmwareFetches;
        public int FirmwareBytes;
        public string FirmwareUrl;

        int logPointer;
        TimeSpan clockOffset;

        public Simulator(SimulatorOptions options)
        {
            Options = options;
            InputRegisters[M.IR_FIRMWARE_VERSION] = (ushort)options.Firmware;
            InputRegisters[M.IR_BATTERY_PERCENTAGE] = 80;
            InputRegisters[M.IR_MODEL] = M.MODEL_DIN_V1;
            InputRegisters[M.IR_MODULE_TYPE_EXT0] = M.MODULE_EMPTY;
            InputRegisters[M.IR_MODULE_TYPE_EXT1] = M.MODULE_EMPTY;
            InputRegisters[M.IR_WAN_MODULE_TYPE] = M.MODEM_DEVICE_EMPTY;
            HoldingRegisters[M.HR_SERIAL_EXT0_BAUD_RATE] = M.BAUD_RATE_9600;
            HoldingRegisters[M.HR_SERIAL_EXT1_BAUD_RATE] = M.BAUD_RATE_9600;
            HoldingRegisters[M.HR_SLAVE_ID] = 1;
            if (options.Code != "")
            {
                Encode(options.Code).CopyTo(HoldingRegisters, M.HR_LOGIN);
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Log.Add(LogRecord(now - 7200, 42, "tank_level", M.TYPE_INT));
            Log.Add(LogRecord(now - 3600, BitConverter.ToInt32(BitConverter.GetBytes(12.5f), 0), "flow", M.TYPE_FLOAT));
            Log.Add(LogRecord(now - 60, 1234, "pump_hours", M.TYPE_ULONG | M.TYPE_ATTRIBUTE));
            LogChanged();
            UpdateClock();
        }

        public static ushort[] LogRecord(long time, int value, string name, int type)
        {
            ushort[] record = new ushort[M.SIZE_LOG_VALUE];
            for (int i = 0; i < 4; i++)
            {
                record[i] = (ushort)(time >> (16 * i));
            }
            record[4] = (ushort)value;
            record[5] = (ushort)(value >> 16);
            Encode(name).CopyTo(record, 6);
            record[15] = (ushort)type;
            return record;
        }

        /// <summary>2 chars per register, low byte first, NUL-terminated (as FormMain.StringToUshort).</summary>
        public static ushort[] Encode(string text)
        {
            text += '\0';
            ushort[] data = new ushort[(text.Length + 1) / 2];
            for (int i = 0; i < text.Length; i++)
            {
                data[i / 2] |= (ushort)((text[i] & 0xFF) << (8 * (i % 2)));
            }
            return data;
        }

        static string Decode(ushort[] data, int start, int count)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < count * 2; i++)
            {
                char c = (char)((data[start + i / 2] >> (8 * (i % 2))) & 0xFF);
                if (c == '\0')
                {
                    break;
                }
                text.Append(c);
            }
            return text.ToString();
        }

        /// <summary>
        /// Answers one request [unit, fc, data...] (no MBAP, no CRC) with [unit, fc, ...] or an exception
        /// reply [unit, fc|0x80, code]. FC16/FC23 are decoded by their quantity; the byte count is ignored.
        /// </summary>
        public byte[] Process(byte[] request)
        {
            lock (Lock)
            {
                try
                {
                    return Handle(request);
                }
                catch (IndexOutOfRangeException)
                {
                    // This catches both a register range that runs past 65535 and a request too
                    // short to hold its fields, and both get exception 3. The Modbus standard
                    // gives exception 2 for an address range that does not exist.
                    return new byte[] { request[0], (byte)(request[1] | 0x80), 3 };
                }
            }
        }

        byte[] Handle(byte[] rq)
        {
            int address = Word(rq, 2);
            int count = Word(rq, 4);
            byte[] reply;
            switch (rq[1])
            {
                case 1:
                case 2:
                    bool[] bits = rq[1] == 1 ? Coils : Inputs;
                    reply = Reply(rq, (count + 7) / 8);
                    for (int i = 0; i < count; i++)
                    {
                        if (bits[address + i])
                        {
                            reply[3 + i / 8] |= (byte)(1 << (i % 8));
                        }
                    }
                    return reply;
                case 3:
                    return ReadRegisters(rq, HoldingRegisters, address, count);
                case 4:
                    UpdateClock();
                    return ReadRegisters(rq, InputRegisters, address, count);
                case 5:
                    // Any value other than 0xFF00 turns the coil off. The Modbus standard answers
                    // values other than 0x0000 and 0xFF00 with exception 3.
                    Coils[address] = count == 0xFF00;
                    return Echo(rq, 6);
                case 6:
                    return Write(address, new[] { (ushort)count }) ? Echo(rq, 6) : Error(rq, 4);
                case 16:
                    return Write(address, Words(rq, 7, count)) ? Echo(rq, 6) : Error(rq, 4);
                case 22:
                    int and = count, or = Word(rq, 6);
                    ushort value = (ushort)((HoldingRegisters[address] & and) | (or & ~and));
                    return Write(address, new[] { value }) ? Echo(rq, 8) : Error(rq, 4);
                case 23:
                    if (!Write(Word(rq, 6), Words(rq, 11, Word(rq, 8))))
                    {
                        return Error(rq, 4);
                    }
                    return ReadRegisters(rq, HoldingRegisters, address, count);
                default:
                    return Error(rq, 1);
            }
        }

        static int Word(byte[] data, int index)
        {
            return data[index] << 8 | data[index + 1];
        }

        static ushort[] Words(byte[] data, int index, int count)
        {
            ushort[] words = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                words[i] = (ushort)Word(data, index + 2 * i);
            }
            return words;
        }

        static byte[] Reply(byte[] rq, int bytes)
        {
            byte[] reply = new byte[3 + bytes];
            reply[0] = rq[0];
            reply[1] = rq[1];
            reply[2] = (byte)bytes;
            return reply;
        }

        static byte[] Echo(byte[] rq, int length)
        {
            byte[] reply = new byte[length];
            Array.Copy(rq, reply, length);
            return reply;
        }

        static byte[] Error(byte[] rq, byte code)
        {
            return new byte[] { rq[0], (byte)(rq[1] | 0x80), code };
        }

        static byte[] ReadRegisters(byte[] rq, ushort[] registers, int address, int count)
        {
            // The quantity is not checked, so 0 or more than 125 registers are still answered. The
            // Modbus standard answers an FC3/FC4 quantity outside 1..125 with exception 3.
            byte[] reply = Reply(rq, count * 2);
            for (int i = 0; i < count; i++)
            {
                reply[3 + 2 * i] = (byte)(registers[address + i] >> 8);
                reply[4 + 2 * i] = (byte)registers[address + i];
            }
            return reply;
        }

        /// <summary>
        /// Writes holding registers and runs the device's reactions. The configuration area is refused
        /// unless HR82 holds the unlock value.
        /// </summary>
        bool Write(int address, ushort[] values)
        {
            if (address + values.Length > M.HR_SLAVE_ID && address <= M.HR_LORA_APPLY_CHANGES
                && HoldingRegisters[M.HR_PROTECTION] != M.MODBUS_CONFIG_UNPROTECTED_CONSTANT)
            {
                return false;
            }
            values.CopyTo(HoldingRegisters, address);
            bool reload = false;
            for (int a = address; a < address + values.Length; a++)
            {
                ushort value = HoldingRegisters[a];
                if (a == M.HR_SCRIPT_RUN)
                {
                    InputRegisters[M.IR_SCRIPT_RUNNING] = value;
                }
                else if (a == M.HR_LOG_CLEAR && value == M.LOG_ERASE_CONSTANT)
                {
                    Log.Clear();
                    LogChanged();
                    HoldingRegisters[a] = 0;
                    logPointer = 0;
                }
                else if (a == M.HR_LOG_POINTER_ADVANCE)
                {
                    logPointer += value == 1 ? 1 : 0;
                    reload = true;
                }
                else if (a == M.HR_LOG_POINTER || a == M.HR_LOG_POINTER + 1)
                {
                    logPointer = HoldingRegisters[M.HR_LOG_POINTER] | HoldingRegisters[M.HR_LOG_POINTER + 1] << 16;
                    reload = true;
                }
                else if (a == M.HR_TIME + M.SIZE_TIME - 1 && address == M.HR_TIME)
                {
                    SetClock();
                }
                else if (a == M.HR_OTA_CONTROL && value == M.OTA_SOURCE_URL_WIFI)
                {
                    FetchFirmware(Decode(HoldingRegisters, M.HR_OTA_DATA, M.SIZE_OTA_DATA));
                }
                else if (value == 1 && Array.IndexOf(ApplyRegisters, a) >= 0)
                {
                    Applied.Add(a);
                    HoldingRegisters[a] = 0;
                }
            }
            if (reload)
            {
                ushort[] record = logPointer < Log.Count ? Log[logPointer] : new ushort[M.SIZE_LOG_VALUE];
                record.CopyTo(HoldingRegisters, M.HR_LOG_VALUE);
            }
            return true;
        }

        void LogChanged()
        {
            InputRegisters[M.IR_LOG_COUNT] = (ushort)Log.Count;
            InputRegisters[M.IR_LOG_COUNT + 1] = (ushort)(Log.Count >> 16);
        }

        /// <summary>The clock follows the PC clock, shifted by the last time written to HR0..5.</summary>
        void UpdateClock()
        {
            DateTime t = DateTime.Now + clockOffset;
            ushort[] time = { (ushort)t.Hour, (ushort)t.Minute, (ushort)t.Second, (ushort)t.Day, (ushort)t.Month, (ushort)t.Year };
            time.CopyTo(InputRegisters, M.IR_RO_TIME);
            InputRegisters[M.IR_WEEK_DAY] = (ushort)t.DayOfWeek;
            long utc = (long)(DateTime.UtcNow + clockOffset - new DateTime(1970, 1, 1)).TotalSeconds;
            long local = (long)(t - new DateTime(1970, 1, 1)).TotalSeconds;
            InputRegisters[M.IR_UNIX_TS_UTC] = (ushort)utc;
            InputRegisters[M.IR_UNIX_TS_UTC + 1] = (ushort)(utc >> 16);
            InputRegisters[M.IR_UNIX_TS_LOCAL] = (ushort)local;
            InputRegisters[M.IR_UNIX_TS_LOCAL + 1] = (ushort)(local >> 16);
        }

        void SetClock()
        {
            ushort[] h = HoldingRegisters;
            try
            {
                clockOffset = new DateTime(h[5], h[4], h[3], h[0], h[1], h[2]) - DateTime.Now;
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>OTA: fetches the URL written at HR30.. with HTTP GET, as the device does on HR80 = 101.</summary>
        void FetchFirmware(string url)
        {
            Console.WriteLine("Firmware update requested: " + url);
            new Thread(() =>
            {
                try
                {
                    byte[] data = new WebClient { Proxy = null }.DownloadData(url);
                    lock (Lock)
                    {
                        FirmwareUrl = url;
                        FirmwareBytes = data.Length;
                        FirmwareFetches++;
                    }
                    Console.WriteLine("Firmware fetched: " + data.Length + " bytes from " + url);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Firmware fetch failed: " + e.Message);
                }
            }) { IsBackground = true }.Start();
        }
    }
}
