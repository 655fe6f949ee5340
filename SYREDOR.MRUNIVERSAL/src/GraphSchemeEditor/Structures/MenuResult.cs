/*
 * Reserves one 256-word block in the layout; nothing here reads or writes it.
 */
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures
{
    public class MenuResult:StructBase
    {
        [Layout(0, Count = 256)] private ushort[] _menuResult;

    }
}
