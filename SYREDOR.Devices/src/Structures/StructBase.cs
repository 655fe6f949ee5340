/*
 * Describes a device memory structure through reflection over fields marked with [Layout]. The
 * constructor allocates arrays and nested structures so no field is null. GetValues flattens the
 * fields into words in Index order and recurses into nested structures. InitStruct fills them back
 * in the same order. GetSlots splits the resulting word range into request areas. Every method
 * walks LayoutFields, so the flattened order and the fill order always agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.Devices.Structures
{
    /// <summary>
    /// Структура памяти устройства: поля с атрибутом [Layout] по порядку номеров. Поле - слово
    /// (ushort), массив слов, вложенная структура или массив структур.
    /// </summary>
    public abstract class StructBase
    {
        /// <summary>
        /// Наибольшая область одного запроса, слов
        /// </summary>
        public const int SLOT_LENGTH = 64;

        /// <summary>
        /// Plain ushort fields keep their default 0. Every other field type needs a parameterless
        /// constructor for Activator.CreateInstance.
        /// </summary>
        protected StructBase()
        {
            foreach (FieldInfo field in this.LayoutFields)
            {
                int count = field.GetCustomAttribute<LayoutAttribute>().Count;
                Type type = field.FieldType;
                if (type.IsArray)
                {
                    // The array length comes from Layout.Count, which is 1 by default. For
                    // example, Count = 16 gives a ushort[16].
                    var array = Array.CreateInstance(type.GetElementType(), count);
                    if (type != typeof(ushort[]))
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // Arrays of structures get a new instance in each element, so
                            // GetValues and InitWords can recurse into every element.
                            array.SetValue(Activator.CreateInstance(type.GetElementType()), i);
                        }
                    }
                    field.SetValue(this, array);
                }
                else if (type != typeof(ushort))
                {
                    field.SetValue(this, Activator.CreateInstance(type));
                }
            }
        }

        /// <summary>
        /// Адреса (номера байт), не входящие в файл уставок
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<int> IgnoredAddresses { get; } = new List<int>();

        /// <summary>
        /// GetFields with DeclaredOnly on each level, from the concrete type up to but not
        /// including StructBase, collects the private fields of base classes too, each of them
        /// once.
        /// </summary>
        private IEnumerable<FieldInfo> LayoutFields
        {
            get
            {
                var fields = new List<FieldInfo>();
                for (Type type = this.GetType(); type != typeof(StructBase); type = type.BaseType)
                {
                    fields.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                        .Where(f => f.IsDefined(typeof(LayoutAttribute))));
                }
                // The order is recomputed on every access. OrderBy is stable, so fields with equal
                // Index keep their collection order, with derived-class fields first.
                return fields.OrderBy(f => f.GetCustomAttribute<LayoutAttribute>().Index);
            }
        }

        /// <summary>
        /// Размер структуры в байтах
        /// </summary>
        public int GetSize()
        {
            // The size comes from the full flattening, nested structures included. For
            // BinFileStruct that is 1 + 16 = 17 words, or 34 bytes.
            return this.GetValues().Length * 2;
        }

        /// <summary>
        /// Слова структуры по порядку полей
        /// </summary>
        public ushort[] GetValues()
        {
            var values = new List<ushort>();
            foreach (FieldInfo field in this.LayoutFields)
            {
                object value = field.GetValue(this);
                // A field that is not a ushort, a ushort[] or a StructBase[] is cast to
                // StructBase, so any other field type fails here.
                if (value is ushort word)
                {
                    values.Add(word);
                }
                else if (value is ushort[] words)
                {
                    values.AddRange(words);
                }
                else if (value is StructBase[] structs)
                {
                    // Arrays of structures are flattened element by element, in array order.
                    values.AddRange(structs.SelectMany(s => s.GetValues()));
                }
                else
                {
                    values.AddRange(((StructBase)value).GetValues());
                }
            }
            return values.ToArray();
        }

        /// <summary>
        /// Заполняет структуру из байт (младший байт слова первым); недостающие слова остаются
        /// </summary>
        public void InitStruct(byte[] bytes)
        {
            ushort[] words = Unicon.Common.Connection.Common.TOWORDS(bytes, false);
            int position = 0;
            // Position is passed by ref, so each nested structure starts where the previous field
            // stopped.
            this.InitWords(words, ref position);
        }

        private void InitWords(ushort[] words, ref int position)
        {
            foreach (FieldInfo field in this.LayoutFields)
            {
                object value = field.GetValue(this);
                if (value is ushort)
                {
                    // When the words run out, the field keeps its value but position still
                    // advances. For example, 10 words into a 17-word structure fill only the first
                    // 10 words.
                    if (position < words.Length)
                    {
                        field.SetValue(this, words[position]);
                    }
                    position++;
                }
                else if (value is ushort[] array)
                {
                    // Elements are written into the existing array, so the array object itself is
                    // kept.
                    for (int i = 0; i < array.Length; i++, position++)
                    {
                        if (position < words.Length) array[i] = words[position];
                    }
                }
                else if (value is StructBase[] structs)
                {
                    foreach (StructBase item in structs)
                    {
                        // Each element uses up its own number of words from the shared position.
                        item.InitWords(words, ref position);
                    }
                }
                else
                {
                    ((StructBase)value).InitWords(words, ref position);
                }
            }
        }

        /// <summary>
        /// Области памяти, в которых лежит структура с адреса start. slotArray - делить на области
        /// по slotLen слов (иначе одна область).
        /// </summary>
        public virtual object GetSlots(ushort start, bool slotArray, int slotLen)
        {
            int size = this.GetSize() / 2;
            // With slotArray false there is one area that covers the whole structure.
            int length = slotArray ? slotLen : size;
            var slots = new List<Device.slot>();
            for (int offset = 0; offset < size; offset += length)
            {
                // Each area is given its first address and the address just past its last word.
                // For example, start 0x1000, 150 words and slotLen 64 give 0x1000–0x1040,
                // 0x1040–0x1080 and 0x1080–0x1096. A structure of size 0 gives no areas.
                slots.Add(new Device.slot((ushort)(start + offset), (ushort)(start + Math.Min(size, offset + length))));
            }
            // The areas are returned as object, so callers cast the result to Device.slot[].
            return slots.ToArray();
        }
    }
}
