/*
 * Shows booleans as "No" or "Sí" and reads those two strings back.
 */
using BRIVINO.Catastro.Datos;
using System;

namespace BRIVINO.Catastro.Controles.Imprimir
{
    /// <summary>
    /// Convertidor, desde bool a string "Si" y "No"
    /// y viceversa.
    /// </summary>
    public class YesNoConverter : System.ComponentModel.BooleanConverter
    {
        /// <summary>
        /// The index is the boolean: 0 for false and 1 for true.
        /// </summary>
        String[] values = new string[] { "No", "Sí" };

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value is bool && destinationType == typeof(String))
            {
                return values[(bool)value ? 1 : 0];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string strval = value as string;
            // Only an exact, case-sensitive match of these strings is handled here. Any other
            // text, such as "Si" without the accent, goes to BooleanConverter.
            if (values[0] == strval) return false;
            else if (values[1] == strval) return true;
            return base.ConvertFrom(context, culture, value);
        }
    }

}
