/*
 * Decodes one alarm journal record read from the device into display text. The fields hold raw
 * words in layout order, and the properties turn them into a timestamp, fault phases, stage,
 * setpoint group, the tripping parameter and its scaled value, and a bit string of input states.
 * The low byte of _type carries the phase flags and its high byte carries the parameter code, so
 * TypeDamage, WorkParametr and ValueParametr all read the same word. GetMask reads the static
 * ConfigParamsV50.CurrentVersion, so that value must be set before Discret is read.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.Forms.ValidatingClasses;
using SYREDOR.Devices.Structures;
using SYREDOR.MR5.v50.Configuration.Structures.Transformer;

namespace SYREDOR.MR5.v50.AlarmJournal.Structures
{
    /// <summary>
    /// Запись журнала аварий
    /// </summary>
    public class AlarmJournalRecordStructV50 : StructBase
    {
        #region [Private fields]

        /// <summary>
        /// Prints day, month and year, then the time, each padded to two digits. A millisecond of 7
        /// becomes "07" but 123 stays "123", and a stored year of 13 prints as "13".
        /// </summary>
        private const string DATE_TIME_PATTERN = "{0:d2}.{1:d2}.{2:d2} {3:d2}:{4:d2}:{5:d2},{6:d2}";
        [Layout(0)] private ushort _message; //сообщение
        [Layout(1)] private ushort _year; //год
        [Layout(2)] private ushort _month; //месяц
        [Layout(3)] private ushort _date; //число
        [Layout(4)] private ushort _hour; //час
        [Layout(5)] private ushort _minute; //минута
        [Layout(6)] private ushort _second; //секунда
        [Layout(7)] private ushort _millisecond; //мсекунда
        [Layout(8)] private ushort _stage; //ступень срабатывания
        [Layout(9)] private ushort _type; // тип повреждения
        [Layout(10)] private ushort _value; // значение параметра
        [Layout(11)] private ushort _ia; // Ia
        [Layout(12)] private ushort _ib; // Ib
        [Layout(13)] private ushort _ic; // Ic
        [Layout(14)] private ushort _i0; // I0
        [Layout(15)] private ushort _i1; // I1
        [Layout(16)] private ushort _i2; // I2
        [Layout(17)] private ushort _in; // In
        [Layout(18)] private ushort _ig; // Ig
        /// <summary>
        /// Eight reserved words at layout index 19, placed before the input-signal word.
        /// </summary>
        [Layout(19, Count = 8)] private ushort[] _res; // резерв
        [Layout(20)] private ushort _inputSignal; // Состояние входных сигналов в момент аварии
        #endregion [Private fields]

        /// <summary>
        /// Пустая ли структура журнала аварий
        /// </summary>
        public bool IsEmpty => (_date + _month + _year + _hour + _minute + _second + _millisecond + _stage + _type +
                                _value) == 0;

        /// <summary>
        /// Возвращает время из структуры журнала в виде строки
        /// </summary>
        public string GetTime => string.Format(DATE_TIME_PATTERN, _date, _month, _year, _hour, _minute, _second,
            _millisecond);

        /// <summary>
        /// Возвращает тип повреждения
        /// </summary>
        public string TypeDamage
        {
            get
            {
                // Bit 3 adds a leading underscore, then bits 0, 1 and 2 add A, B and C. For _type
                // 0x000B (bits 0, 1 and 3) the result is "_AB", and with none of these bits set it
                // is empty.
                string result = String.Empty;
                result += Unicon.Common.Connection.Common.GetBit(this._type, 3) ? "_" : "";
                result += Unicon.Common.Connection.Common.GetBit(this._type, 0) ? "A" : "";
                result += Unicon.Common.Connection.Common.GetBit(this._type, 1) ? "B" : "";
                result += Unicon.Common.Connection.Common.GetBit(this._type, 2) ? "C" : "";
                return result;
            }
        }

        /// <summary>
        /// Ступень срабатывания защиты
        /// </summary>
        public string Stage => Validator.Get(this._stage, ConfigParamsV50.Stage,0,1,2,3,4,5);

        /// <summary>
        /// Группа уставок срабатывания защиты
        /// </summary>
        public string GroupOfSetpoints(double version)
        {
            // Records from versions below 50.06 pass bit 7 of _stage with the SetpointsNames list,
            // while 50.06 and later pass bits 8–10 with the Groups list.
            return version < 50.06
                ? Validator.GetJornal(this._stage, ConfigParamsV50.SetpointsNames, 7)
                : Validator.GetJornal(this._stage, ConfigParamsV50.Groups, 8, 9, 10);
        }

        /// <summary>
        /// Рабочий параметр
        /// </summary>
        public string WorkParametr => Validator.Get(this._type, ConfigParamsV50.Parametr, 8, 9, 10, 11, 12, 13, 14, 15);

        /// <summary>
        /// Значение параметра
        /// </summary>
        public string ValueParametr(MeasuringTransformerV50 measure)
        {
            // Keeps bits 8–15 and shifts them down, giving a parameter code from 0 to 255; for
            // _type 0x0301 the code is 3.
            var param = Unicon.Common.Connection.Common.GetBits(this._type, 8, 9, 10, 11, 12, 13, 14, 15) >> 8;
            switch (param)
            {
                // Codes 1 and 2 are scaled with the TTNP ratio times 5.
                case 1:
                case 2:
                    return SYREDOR.Forms.MeasuringClasses.ValuesConverterCommon.Analog.GetI(this._value,
                        measure.TTNP*5);
                // Codes 3 to 8 are scaled with the TT ratio times 40.
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    return SYREDOR.Forms.MeasuringClasses.ValuesConverterCommon.Analog.GetI(this._value,
                        measure.TT*40);
                case 27:
                    return string.Empty;
                // Every other code yields an empty string.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Дискреты
        /// </summary>
        public string Discret
        {
            get { return "  " + GetMask(this._inputSignal); }
        }

        public ushort Ia
        {
            get { return this._ia; }
        }

        public ushort Ib
        {
            get { return this._ib; }
        }

        public ushort Ic
        {
            get { return this._ic; }
        }

        public ushort I0
        {
            get { return this._i0; }
        }

        public ushort I1
        {
            get { return this._i1; }
        }

        public ushort I2
        {
            get { return this._i2; }
        }

        public ushort In
        {
            get { return this._in; }
        }

        public ushort Ig
        {
            get { return this._ig; }
        }

        /// <summary>
        /// Writes the value in binary, padded to 8 digits from version 50.2 on and to 16 otherwise,
        /// then reverses it so bit 0 comes first; value 5 with 8 digits gives "10100000". PadLeft
        /// never shortens a string, so values above 255 still give more than 8 digits.
        /// </summary>
        private string GetMask(ushort value)
        {
            var mask = ConfigParamsV50.CurrentVersion >= 50.2
                ? System.Convert.ToString(value, 2).PadLeft(8, '0').ToCharArray()
                : System.Convert.ToString(value, 2).PadLeft(16, '0').ToCharArray();
            Array.Reverse(mask);
            return new string(mask);
        }

        /// <summary>
        /// Сообщение  дискреты
        /// </summary>
        public string Message => Validator.Get(this._message, ConfigParamsV50.Message);
    }
}
