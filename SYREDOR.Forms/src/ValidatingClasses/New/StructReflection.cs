using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using Unicon.Common.Connection;

namespace SYREDOR.Forms.ValidatingClasses.New
{
    /// <summary>
    /// Общие действия проверяющих классов над структурами: копия, поля [Layout],
    /// свойства [BindingProperty], разбор чисел.
    /// </summary>
    internal static class StructReflection
    {
        /// <summary>
        /// Копия структуры по словам
        /// </summary>
        public static T Copy<T>(T value) where T : StructBase, new()
        {
            var result = new T();
            if (value != null)
            {
                result.InitStruct(Common.TOBYTES(value.GetValues(), false));
            }
            return result;
        }

        /// <summary>
        /// Поля [Layout] типа (и его базовых типов) по порядку номеров - как в StructBase
        /// </summary>
        public static List<FieldInfo> GetLayoutFields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (Type current = type; current != null && current != typeof(StructBase); current = current.BaseType)
            {
                fields.AddRange(current.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .Where(f => f.IsDefined(typeof(LayoutAttribute))));
            }
            return fields.OrderBy(f => f.GetCustomAttribute<LayoutAttribute>().Index).ToList();
        }

        /// <summary>
        /// Первое поле [Layout] типа структуры, если это массив структур elementType
        /// </summary>
        public static FieldInfo GetArrayField(Type type, Type elementType)
        {
            FieldInfo field = GetLayoutFields(type).FirstOrDefault();
            if (field == null || field.FieldType != elementType.MakeArrayType())
            {
                throw new ArgumentException(string.Format("Первое поле структуры {0} должно быть массивом {1}", type.Name, elementType.Name));
            }
            return field;
        }

        /// <summary>
        /// Свойства [BindingProperty] по номеру
        /// </summary>
        public static Dictionary<int, PropertyInfo> GetBindingProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.IsDefined(typeof(BindingPropertyAttribute)))
                .ToDictionary(p => p.GetCustomAttribute<BindingPropertyAttribute>().Index);
        }

        /// <summary>
        /// Имя свойства для пользователя: имя элемента XML, иначе имя свойства
        /// </summary>
        public static string GetCaption(PropertyInfo property)
        {
            var xml = property.GetCustomAttribute<XmlElementAttribute>();
            return string.IsNullOrEmpty(xml?.ElementName) ? property.Name : xml.ElementName;
        }

        /// <summary>
        /// Число из текста; десятичный разделитель - точка, запятая или разделитель текущей культуры
        /// </summary>
        public static bool TryParse(string text, out double value)
        {
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return double.TryParse((text ?? string.Empty).Trim().Replace(",", separator).Replace(".", separator), NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>
        /// Значение из текста для свойства типа propertyType (строка или число; целые округляются)
        /// </summary>
        public static object FromText(string text, Type propertyType)
        {
            if (propertyType == typeof(string)) return (text ?? string.Empty).Trim();
            TryParse(text, out double number);
            bool isFloat = propertyType == typeof(double) || propertyType == typeof(float) || propertyType == typeof(decimal);
            return Convert.ChangeType(isFloat ? number : Math.Round(number), propertyType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Текст значения свойства (числа - в текущей культуре, как их читает форма)
        /// </summary>
        public static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        /// <summary>
        /// Проверка числа в тексте на диапазон [min, max]
        /// </summary>
        public static bool CheckRange(string text, double min, double max, out string error)
        {
            if (TryParse(text, out double number) && number >= min && number <= max)
            {
                error = string.Empty;
                return true;
            }
            error = string.Format(CultureInfo.InvariantCulture, "Значение должно быть в диапазоне [{0}, {1}]", min, max);
            return false;
        }
    }
}
