using System;
using System.Linq;
using System.Reflection;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// Compares two objects of the same type by the values of their public properties and fields.
    /// </summary>
    public class ComparationUtils
    {
        public static bool Comparate2Object(object first, object second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            if (first == null || second == null || first.GetType() != second.GetType())
            {
                return false;
            }

            Type type = first.GetType();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                if (!Equals(property.GetValue(first), property.GetValue(second)))
                {
                    return false;
                }
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!Equals(field.GetValue(first), field.GetValue(second)))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
