/*
 * Default LoRa radio settings held as public fields, with identifiers and keys kept as hexadecimal
 * text.
 */
namespace Configuracion
{
    public class LoraConfig
    {
        public int txpwr = 0;
        public bool on_at_startup = false;
        public int mode = 0;
        public bool confirm = false;
        public int dr = 4; // SF7BW125
        public bool adr = true;
        public int band = 5; // AS923BAND
        public int mask = 1; // SB2
        public int conectionClass = 1; // Class A

        /// <summary>
        /// Two hex characters make one byte: 8 characters here give 4 bytes, appeui gives 8, and
        /// each key gives 16.
        /// </summary>
        public string devaddr = "01020A0B";
        public string appeui = "0011223344556677";
        public string nwkskey = "00000000000000000000000000000000";
        public string appskey = "00000000000000000000000000000000";
        public string appkey = "00112233445566778899aabbccddeeff";
    }
}
