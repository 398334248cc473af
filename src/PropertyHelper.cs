/*
 * Reflection helpers that read, write, list, copy and compare public properties chosen by name or
 * by exact property type. Single-object methods look properties up on the object's runtime type.
 * CopyProperties and AreExactDupes walk the Type the caller passes, so both objects must expose
 * that type's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BrabeFen
{
    public class PropertyHelper
    {
        public object GetPropValue(object src, string propName)
        {
            var propertyInfo = src.GetType().GetProperty(propName);
            // An unknown name gives null, the same result as a property whose value is null.
            if (propertyInfo == null) return null;

            return propertyInfo.GetValue(src, null);
        }

        public List<string> GetPropertyNames(Type type)
        {
            var properties = type.GetProperties();
            var propertyNames = new List<string>();
            foreach (var p in properties)
            {
                propertyNames.Add(p.Name);
            }
            return propertyNames;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <param name="type">The type.</param>
        /// <param name="GetOtherTypes">True to get all properties not of type specified. False to get properties of the specified type.</param>
        /// <returns></returns>
        public List<PropertyInfo> GetProperties(object src, Type type, bool GetOtherTypes)
        {
            var srcType = src.GetType();
            if (type != null)
            {
                // Property types are matched exactly, with no base-class or nullable matching, so
                // a double? property does not match typeof(double).
                var properties = srcType.GetProperties().Where(w => GetOtherTypes ? w.PropertyType != type : w.PropertyType == type).ToList();
                return properties;
            }

            // A null type returns every public property, whatever GetOtherTypes says.
            var propertyInfos = srcType.GetProperties().ToList();
            return propertyInfos;
        }

        public void SetPropValue(object src, string propName, object val)
        {
            var propInfo = src.GetType().GetProperty(propName);
            // An unknown propName leaves propInfo null, so this line throws before the try is
            // reached.
            Type propType = propInfo.PropertyType;

            // Conversions run outside the try, so a value Convert cannot handle throws to the
            // caller. A null val becomes 0 for the double? and int? cases, because the Convert
            // methods map null to 0.
            if (propType == typeof(double?))
            {
                 val = Convert.ToDouble(val);
            }
            else if (propType == typeof(int))
            {
                val = Convert.ToInt32(val);
            }
            else if (propType == typeof(int?))
            {
                val = Convert.ToInt32(val);
            }
            else if (propType == typeof(string))
            {
                // A null val stays null for string properties.
                val = val?.ToString();
            }

            try
            {
                propInfo.SetValue(src, val);
            }
            catch
            {
            }
        }

        public void ReplaceInPropValue(object src, string propName, string string2replace, string replaceWith)
        {
            var propVal = src.GetType().GetProperty(propName).GetValue(src, null);
            // Only string values are rewritten; null and other property types are left untouched.
            if (!(propVal is string)) return;
            var strprop = propVal.ToString();
            var s = strprop.Replace(string2replace, replaceWith);
            src.GetType().GetProperty(propName).SetValue(src, s);
        }

        public void CopyProperties(Type type, object source, object dest)
        {

            var properties = type.GetProperties();

            foreach (var prop in properties)
            {
                // Properties with no set accessor are skipped.
                if (prop.SetMethod == null)
                {
                    continue;
                }
                // Values are assigned as they are, so reference-type properties end up shared
                // between source and dest.
                prop.SetValue(dest, prop.GetValue(source));
            }
        }

        public String GetAttributeDisplayName(PropertyInfo property)
        {
            object[] attrs = property.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
            if (attrs.Length == 0) return null;
            // Takes the first DisplayNameAttribute found, inherited attributes included.
            return (attrs[0] as System.ComponentModel.DisplayNameAttribute).DisplayName;
        }

        public bool AreExactDupes(Type type, object object1, object object2)
        {
            var properties = type.GetProperties();
            foreach (var prop in properties)
            {
                var v1 = prop.GetValue(object1);
                var v2 = prop.GetValue(object2);
                // object.Equals compares boxed values by value and other objects by their own
                // Equals, so two distinct lists holding the same items count as different. The
                // loop stops at the first mismatch.
                if (!Equals(v1, v2))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
