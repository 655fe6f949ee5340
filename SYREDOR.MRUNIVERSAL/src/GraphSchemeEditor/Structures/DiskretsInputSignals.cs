/*
 * Pairs a discrete signal's base name with the signal's name, immutably, so ElementsGE can encode
 * and decode them together.
 */
namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures
{
    public struct DiskretsInputSignals
    {
        public string NumberBD { get; }
        public string DiskretsSignals { get; }

        public DiskretsInputSignals(string numberBd, string diskretsSignals)
        {
            this.NumberBD = numberBd;
            this.DiskretsSignals = diskretsSignals;
        }
    }
}
