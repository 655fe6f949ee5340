using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.Forms.ValidatingClasses;

namespace SYREDOR.MR5.v50.Configuration.Structures
{
    /// <summary>
    /// Текущая группа уставок
    /// </summary>
    public class GroupsStructV50 : StructBase
    {
        [Layout(0)] private ushort _group;

        /// <summary>
        /// Название группы: до 50.06 - основная/резервная по биту 0, далее - номер по битам 0-2
        /// </summary>
        public string GetGroup(double version)
        {
            return version < 50.06
                ? Validator.Get(this._group, ConfigParamsV50.SetpointsNames, 0)
                : Validator.Get(this._group, ConfigParamsV50.Groups, 0, 1, 2);
        }
    }
}
