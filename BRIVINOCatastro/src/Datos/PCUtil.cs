/*
 * Copies values from a DataRow into the same-named public properties of any object by reflection,
 * converting each value to the property's type.
 */
using System;
using System.Reflection;
using System.Data;

namespace BRIVINO.Catastro.Datos
{
    public sealed class PCUtil
    {
        public static void UpdateObjectFromDataRow(Object obj, DataRow dr)
        {
            if (dr == null || obj == null) return;

            PropertyInfo[] propinfs = obj.GetType().GetProperties();
            foreach (PropertyInfo propinfo in propinfs)
            {
                if (dr.Table.Columns.Contains(propinfo.Name))
                {
                    try
                    {
                        // A DBNull cell is skipped, so the property keeps whatever value it
                        // already had instead of being reset.
                        object val = Convert.IsDBNull(dr[propinfo.Name]) ? null : dr[propinfo.Name];
                        if (val != null)
                        {
                            // For a nullable property such as int?, the value is converted to the
                            // underlying int before being assigned.
                            propinfo.SetValue(obj, Convert.ChangeType(val, Nullable.GetUnderlyingType(propinfo.PropertyType) ?? propinfo.PropertyType), null);
                        }
                    }
                    catch (Exception e)
                    {
                        // Rethrows with the property and type names appended. The original
                        // exception type and stack are not carried over.
                        throw new Exception(e.Message + "->" + obj.GetType().Name + "->" + propinfo.Name);
                    }
                }
            }
        }
    }
}
