using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SYREDOR.Devices.Structures;

namespace SYREDOR.Forms.ValidatingClasses.New.Validators
{
    /// <summary>
    /// Структура T из вложенных структур: parts[i] показывает i-е по порядку поле [Layout] T,
    /// тип которого - структура. Слова и массивы слов (резерв), а также поля-структуры без части
    /// сохраняют значения из Set.
    /// </summary>
    public class StructUnion<T> : IValidator<T> where T : StructBase, new()
    {
        private readonly IValidator[] _parts;
        /// <summary>
        /// Места частей: поле-структура (индекс -1) или элемент поля-массива структур
        /// </summary>
        private readonly (FieldInfo Field, int Index)[] _fields;
        private T _value = new T();

        /// <summary>
        /// parts[i] - проверка i-го поля-структуры T (null - поле не показывается)
        /// </summary>
        public StructUnion(params IValidator[] parts)
        {
            this._parts = parts;
            var sample = new T();
            this._fields = StructReflection.GetLayoutFields(typeof(T))
                .SelectMany(f => f.FieldType.IsArray && f.FieldType.GetElementType().IsSubclassOf(typeof(StructBase))
                    ? Enumerable.Range(0, ((Array)f.GetValue(sample)).Length).Select(i => (f, i))
                    : f.FieldType.IsSubclassOf(typeof(StructBase)) ? new[] { (f, -1) } : new (FieldInfo, int)[0])
                .ToArray();
            if (parts.Length > this._fields.Length)
            {
                throw new ArgumentException(string.Format("У структуры {0} {1} полей-структур, частей {2}", typeof(T).Name, this._fields.Length, parts.Length));
            }
            for (int i = 0; i < parts.Length; i++)
            {
                Type partType = parts[i]?.GetType().GetInterfaces()
                    .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IValidator<>))?
                    .GetGenericArguments()[0];
                Type fieldType = this._fields[i].Index < 0 ? this._fields[i].Field.FieldType : this._fields[i].Field.FieldType.GetElementType();
                if (partType != null && partType != fieldType)
                {
                    throw new ArgumentException(string.Format("Часть {0} структуры {1}: ожидается {2}, передана {3}", i, typeof(T).Name, fieldType.Name, partType.Name));
                }
            }
        }

        /// <summary>
        /// Новая структура: слова из Set, поля-структуры - от частей
        /// </summary>
        public T Get()
        {
            T result = StructReflection.Copy(this._value);
            for (int i = 0; i < this._parts.Length; i++)
            {
                if (this._parts[i] != null)
                {
                    this.SetPart(result, i, this._parts[i].GetStruct());
                }
            }
            return result;
        }

        /// <summary>
        /// Запоминает структуру и показывает поля-структуры частями
        /// </summary>
        public void Set(T value)
        {
            this._value = value ?? new T();
            for (int i = 0; i < this._parts.Length; i++)
            {
                this._parts[i]?.SetStruct(this.GetPart(this._value, i));
            }
        }

        private StructBase GetPart(T value, int part)
        {
            object field = this._fields[part].Field.GetValue(value);
            return (StructBase)(this._fields[part].Index < 0 ? field : ((Array)field).GetValue(this._fields[part].Index));
        }

        private void SetPart(T value, int part, StructBase partValue)
        {
            if (this._fields[part].Index < 0)
            {
                this._fields[part].Field.SetValue(value, partValue);
            }
            else
            {
                ((Array)this._fields[part].Field.GetValue(value)).SetValue(partValue, this._fields[part].Index);
            }
        }

        /// <summary>
        /// Новая структура (как Get)
        /// </summary>
        public StructBase GetStruct()
        {
            return this.Get();
        }

        /// <summary>
        /// Показывает структуру (как Set)
        /// </summary>
        public void SetStruct(StructBase value)
        {
            this.Set((T)value);
        }

        /// <summary>
        /// Проверяет все части (каждая помечает свои неверные элементы); message - сообщения
        /// частей построчно
        /// </summary>
        public bool Check(out string message, bool isWrite)
        {
            bool result = true;
            var messages = new List<string>();
            foreach (IValidator part in this._parts.Where(p => p != null))
            {
                if (!part.Check(out string partMessage, isWrite))
                {
                    result = false;
                }
                if (!string.IsNullOrEmpty(partMessage))
                {
                    messages.Add(partMessage);
                }
            }
            message = string.Join(Environment.NewLine, messages);
            return result;
        }
    }
}
