namespace Configuracion
{
    /// <summary>
    /// A device found while scanning, listed in Home by its name.
    /// </summary>
    public class BluetoothDevice
    {
        public string name;
        public string id;

        public override string ToString()
        {
            return name;
        }
    }
}
