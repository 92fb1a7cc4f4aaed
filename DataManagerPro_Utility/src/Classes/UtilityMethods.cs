/*
 * Extension helpers for strings and enums. One cuts a string off at its first null character. The
 * other uses reflection to read an enum value's DescriptionAttribute text and falls back to the
 * value's name when there is none.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Data.SqlClient;
using DataManagerPro_Utility.Classes;

namespace DataManagerPro_Utility.Classes
{
    public static class UtilityMethods
    {
        public static string RemoveNullCharacters(this string headerprop)
        {
            // For "ab\0cd" the index is 2, so "ab" is returned. A string with no null character
            // comes back unchanged.
            int index = headerprop.IndexOf('\0');
            if (index != -1)
            {
                headerprop = headerprop.Substring(0, index);
            }
            return headerprop;
        }

        //Get the description of the passed enum value
        public static string GetDescription(this Enum enumvalue)
        {
            FieldInfo Info = enumvalue.GetType().GetField(enumvalue.ToString());

            DescriptionAttribute descriptionAttribute = Attribute.GetCustomAttribute(Info, typeof(DescriptionAttribute)) as DescriptionAttribute;
            if (descriptionAttribute != null)
                return descriptionAttribute.Description;

            return enumvalue.ToString();
        }
    }
}
