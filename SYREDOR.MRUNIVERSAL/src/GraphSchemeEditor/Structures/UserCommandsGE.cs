/*
 * Holds a device structure of six 16-bit words and shows it as 24 command flag groups. Each
 * CommandN property declares only a getter and hands a fixed four-bit range of the shared
 * _commands array to Common.GetBitsArray. The ranges follow one another with no gap or overlap, so
 * CommandN starts at bit 4 × (N − 1).
 */
using Unicon.Common.Connection;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures
{
    /// <summary>
    /// Пользовательские команды ГЭ
    /// </summary>
    public class UserCommandsGE:StructBase
    {
        /// <summary>
        /// Six words give 96 bits, read as 24 commands of four bits each.
        /// </summary>
        [Layout(0, Count = 6)] private ushort[] _commands;

        
        public bool[] Command1
        {
            // Bit indices run across the whole array, so bits 16-19 of Command5 are bits 0-3 of
            // the second word.
            get { return Common.GetBitsArray(this._commands, 0, 3); }
        }


        /// <summary>
        /// Command2 starts at 4 × (2 − 1) = 4 and ends three bits later at 7. Each property writes
        /// its range as literals, so changing one range moves only that command and can make it
        /// overlap a neighbour.
        /// </summary>
        public bool[] Command2
        {
            get { return Common.GetBitsArray(this._commands, 4, 7); }
        }


        public bool[] Command3
        {
            get { return Common.GetBitsArray(this._commands, 8, 11); }
        }


        /// <summary>
        /// Command4 ends at bit 15, the top of the first word, so it is the last command held
        /// wholly in word 0.
        /// </summary>
        public bool[] Command4
        {
            get { return Common.GetBitsArray(this._commands, 12, 15); }
        }

        /// <summary>
        /// Command5 is the first command in the second word, since 16 / 16 = 1.
        /// </summary>
        public bool[] Command5
        {
            get { return Common.GetBitsArray(this._commands, 16, 19); }
        }


        public bool[] Command6
        {
            get { return Common.GetBitsArray(this._commands, 20, 23); }
        }


        public bool[] Command7
        {
            get { return Common.GetBitsArray(this._commands, 24, 27); }
        }


        public bool[] Command8
        {
            get { return Common.GetBitsArray(this._commands, 28, 31); }
        }


        /// <summary>
        /// Command9 starts at bit 32, which is bit 0 of the third word (32 / 16 = 2).
        /// </summary>
        public bool[] Command9
        {
            get { return Common.GetBitsArray(this._commands, 32, 35); }
        }

        public bool[] Command10
        {
            get { return Common.GetBitsArray(this._commands, 36, 39); }
        }

        public bool[] Command11
        {
            get { return Common.GetBitsArray(this._commands, 40, 43); }
        }

        public bool[] Command12
        {
            get { return Common.GetBitsArray(this._commands, 44, 47); }
        }

        public bool[] Command13
        {
            get { return Common.GetBitsArray(this._commands, 48, 51); }
        }

        public bool[] Command14
        {
            get { return Common.GetBitsArray(this._commands, 52, 55); }
        }

        public bool[] Command15
        {
            get { return Common.GetBitsArray(this._commands, 56, 59); }
        }

        /// <summary>
        /// Command16 ends at bit 63, the top of the fourth word, halfway through the 24 commands.
        /// </summary>
        public bool[] Command16
        {
            get { return Common.GetBitsArray(this._commands, 60, 63); }
        }

        /// <summary>
        /// Command17 opens the fifth word, at 64 / 16 = 4.
        /// </summary>
        public bool[] Command17
        {
            get { return Common.GetBitsArray(this._commands, 64, 67); }
        }

        public bool[] Command18
        {
            get { return Common.GetBitsArray(this._commands, 68, 71); }
        }

        public bool[] Command19
        {
            get { return Common.GetBitsArray(this._commands, 72, 75); }
        }

        public bool[] Command20
        {
            get { return Common.GetBitsArray(this._commands, 76, 79); }
        }

        /// <summary>
        /// Command21 starts at bit 80, the first bit of the sixth and last word, which holds
        /// Command21 to Command24.
        /// </summary>
        public bool[] Command21
        {
            get { return Common.GetBitsArray(this._commands, 80, 83); }
        }


        public bool[] Command22
        {
            get { return Common.GetBitsArray(this._commands, 84, 87); }
        }

        public bool[] Command23
        {
            get { return Common.GetBitsArray(this._commands, 88, 91); }
        }


        public bool[] Command24
        {
            // Command24 takes bits 92-95, the top four bits of the last word, so all 96 bits are
            // used.
            get { return Common.GetBitsArray(this._commands, 92, 95); }
        }
    }
}
