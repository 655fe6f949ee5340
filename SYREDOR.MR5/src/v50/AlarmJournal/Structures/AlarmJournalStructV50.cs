/*
 * Holds the alarm journal as 32 AlarmJournalRecordStructV50 records and tells the device layer
 * where to read them, with GetSlots building one slot per record.
 */
using SYREDOR.Devices;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MR5.v50.AlarmJournal.Structures
{
    /// <summary>
    /// Журнал аварий
    /// </summary>
    public class AlarmJournalStructV50 : StructBase
    {
        [Layout(0, Count = 32)] private AlarmJournalRecordStructV50[] _records; //записи журнала

        /// <summary>
        /// Записи журнала аварий
        /// </summary>
        public AlarmJournalRecordStructV50[] Records
        {
            get { return this._records; }
        }

        public override object GetSlots(ushort start, bool slotArray, int slotLen)
        {
            int numberOfSlots = 32;
            var slots = new Device.slot[numberOfSlots];
            for (int i = 0; i < numberOfSlots; i++)
            {
                // Each slot spans start to start+28, and the next slot begins 64 further on;
                // starting from 0 this gives (0,28), (64,92) and so on.
                slots[i] = new Device.slot(start, (ushort) (start + (28)));
                start += 64;
            }

            return slots;
        }
    }
}
