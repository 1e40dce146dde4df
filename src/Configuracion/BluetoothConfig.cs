namespace Configuracion
{
    public class BluetoothConfig
    {
        // Bit 0: Bluetooth Classic (Printing)
        // Bit 1: Bluetooh Low Energy (App)
        public byte enabled = 1;

        public string name = "";

        public uint pin = 123456; // PasskeyV2 pairing
    }
}
