using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYREDOR.Devices.Structures;

namespace SYREDOR.Devices.MemoryEntityClasses
{
    /// <summary>
    /// Структура T в памяти устройства с адреса start: чтение и запись по областям (Slots)
    /// через канал устройства. Данные областей по порядку составляют слова структуры.
    /// </summary>
    public class MemoryEntity<T> where T : StructBase, new()
    {
        private readonly Device _device;
        private readonly string _queryName;

        public MemoryEntity(Device device, ushort start)
        {
            this._device = device;
            this.Value = new T();
            this.Slots = ((Device.slot[])this.Value.GetSlots(start, true, StructBase.SLOT_LENGTH)).ToList();
            this._queryName = typeof(T).Name + start;
        }

        #region [События]
        /// <summary>
        /// Прочитана одна область
        /// </summary>
        public event Handler ReadOk;

        /// <summary>
        /// Прочитана вся структура, Value заполнено
        /// </summary>
        public event Handler AllReadOk;

        public event Handler ReadFail;

        /// <summary>
        /// Записана одна область
        /// </summary>
        public event Handler WriteOk;

        public event Handler AllWriteOk;

        public event Handler WriteFail;

        public event Handler AllWriteFail;
        #endregion [События]

        public T Value { get; set; }

        public List<Device.slot> Slots { get; private set; }

        /// <summary>
        /// Читает все области; при первой неудаче - ReadFail и чтение прекращается
        /// </summary>
        public async void LoadStruct()
        {
            var words = new List<ushort>();
            try
            {
                foreach (Device.slot slot in this.Slots)
                {
                    words.AddRange(await this._device.MB.ReadAsync(this._queryName, this._device.DeviceNumber, slot.Start, slot.Size));
                    this.ReadOk?.Invoke(this);
                }
            }
            catch (Exception)
            {
                this.ReadFail?.Invoke(this);
                return;
            }
            this.Value.InitStruct(Unicon.Common.Connection.Common.TOBYTES(words.ToArray(), false));
            this.AllReadOk?.Invoke(this);
        }

        /// <summary>
        /// Пишет все области после паузы pause; при первой неудаче - WriteFail и AllWriteFail
        /// </summary>
        public async void SaveStruct(TimeSpan pause = default)
        {
            ushort[] values = this.Value.GetValues();
            int position = 0;
            try
            {
                await Task.Delay(pause);
                foreach (Device.slot slot in this.Slots)
                {
                    await this._device.MB.WriteAsync(this._queryName, this._device.DeviceNumber, slot.Start,
                        values.Skip(position).Take(slot.Size).ToArray());
                    position += slot.Size;
                    this.WriteOk?.Invoke(this);
                }
            }
            catch (Exception)
            {
                this.WriteFail?.Invoke(this);
                this.AllWriteFail?.Invoke(this);
                return;
            }
            this.AllWriteOk?.Invoke(this);
        }

        /// <summary>
        /// Снимает из очереди канала еще не выполненные запросы структуры
        /// </summary>
        public void RemoveStructQueries()
        {
            this._device.MB.RemoveQuery(this._queryName);
        }
    }
}
