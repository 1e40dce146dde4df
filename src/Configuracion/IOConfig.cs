/*
 * Holds input and output settings as public, mutable fields with defaults: a type for the analog
 * inputs, one debounce value for each of inputs 0 to 13, and two LED byte values.
 */
namespace Configuracion
{
    public class IOConfig
    {

        /// <summary>
        /// No initializer, so this starts at 0.
        /// </summary>
        public int analog_inputs_type;
        /// <summary>
        /// The fourteen debounce values are separate fields rather than an array, so code that
        /// selects one by input number must map it to its field.
        /// </summary>
        public int debounce_input_0 = 50;
        public int debounce_input_1 = 50;
        public int debounce_input_2 = 50;
        public int debounce_input_3 = 50;
        public int debounce_input_4 = 50;
        public int debounce_input_5 = 50;
        public int debounce_input_6 = 50;
        public int debounce_input_7 = 50;
        public int debounce_input_8 = 50;
        public int debounce_input_9 = 50;
        public int debounce_input_10 = 50;
        public int debounce_input_11 = 50;
        public int debounce_input_12 = 50;
        public int debounce_input_13 = 50;
        public byte red_led = 5;
        public byte green_led = 1;

    }
}
