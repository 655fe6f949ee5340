/*
 * Holds the signal selection: 64 discrete signal numbers, their bases packed two bits per signal
 * into 8 words, and 24 analog signal numbers. FillStructForWriteSignals turns name pairs into
 * these numbers, and GetDiskretsSignals and GetAnalogSignals turn the stored numbers back into
 * names. Discrete signal i keeps its number in _numberInputsDiscretSignal[i] and its base in bits
 * 2*(i%8) and 2*(i%8)+1 of word i/8. The base's index in CommandsList.Bases decides which list the
 * number belongs to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYREDOR.Forms.ValidatingClasses;
using SYREDOR.MRUNIVERSAL.Properties;
using SYREDOR.Devices.Structures;
using SYREDOR.Devices.Structures.Attributes;
using SYREDOR.NShape.WinFormsUI;
using Unicon.Common.Connection;

namespace SYREDOR.MRUNIVERSAL.GraphSchemeEditor.Structures
{
    public class ElementsGE:StructBase
    {
        [Layout(0, Count = 64)] private ushort[] _numberInputsDiscretSignal; 
        [Layout(1, Count = 8)] private ushort[] _numberBDInputsDiscretSignal;
        [Layout(2, Count = 24)] private ushort[] _numberInputBDAnalog;

        /// <summary>
        /// Each discrete pair is looked up by its base name in the matching command list, and a
        /// base name outside the four cases stores the number of "НЕТ" from the relay list. The
        /// arrays take the lengths of the input lists, not the Layout counts.
        /// </summary>
        public void FillStructForWriteSignals(List<DiskretsInputSignals> diskretsSignals, List<string> analogSignals)
        {
            List<ushort> discrets = new List<ushort>();
            for (int i = 0; i < diskretsSignals.Count; i++)
            {
                switch (diskretsSignals[i].NumberBD)
                {
                    case "Битовых величин":
                        discrets.Add(Validator.Set(diskretsSignals[i].DiskretsSignals, CommandsList.RelaysSignals));
                        break;
                    case "Неисправностей":
                        discrets.Add(Validator.Set(diskretsSignals[i].DiskretsSignals, CommandsList.Faults));
                        break;
                    case "Параметров":
                        discrets.Add(Validator.Set(diskretsSignals[i].DiskretsSignals, CommandsList.Parameters));
                        break;
                    case "Входных GOOSE":
                        discrets.Add(Validator.Set(diskretsSignals[i].DiskretsSignals, CommandsList.Gooses));
                        break;
                    default: discrets.Add(Validator.Set("НЕТ", CommandsList.RelaysSignals));
                        break;
                }
            }
            this._numberInputsDiscretSignal = discrets.ToArray();
            this._numberBDInputsDiscretSignal = this.SetBDNumber(diskretsSignals);

            List<ushort> analogs = new List<ushort>();
            for (int i = 0; i < analogSignals.Count; i++)
            {
                analogs.Add(Validator.Set(analogSignals[i], CommandsList.AnalogSignals));
            }
            this._numberInputBDAnalog = analogs.ToArray();

        }

        /// <summary>
        /// Takes the two low bits of each signal's base index in CommandsList.Bases and pads them
        /// with false to at least 128 bits. It then packs 16 bits per word into 8 words, where bit
        /// j of word i comes from bits[i*16 + j]. For example, signal 9 with base index 2 gives
        /// bits[18] = false and bits[19] = true, which adds 2^3 = 8 to word 1.
        /// </summary>
        private ushort[] SetBDNumber(List<DiskretsInputSignals> diskretsSignals)
        {
            List<bool> bits = new List<bool>();
            foreach (var baseBits in diskretsSignals.Select(signal => new[]
            {
                Common.GetBit((ushort) CommandsList.Bases.IndexOf(signal.NumberBD), 0),
                Common.GetBit((ushort) CommandsList.Bases.IndexOf(signal.NumberBD), 1)
            }))
            {
                bits.AddRange(baseBits);
            }
            // The do-while always appends at least one false, and the packing loop never reads
            // bits past 128, which would come from more than 64 signals.
            do
            {
                bits.Add(false);
            } while (bits.Count < 128);
            List<ushort> values = new List<ushort>();
            try
            {
                for (int i = 0; i < 8; i++)
                {
                    ushort word = 0;
                    for (int j = 0; j < 16; j++)
                    {
                        word += (ushort)(bits[j + i * 16] == false ? 0 : Math.Pow(2, j));
                    }
                    values.Add(word);
                }
            }
            catch (Exception)
            {

            }
            return values.ToArray();
        }

        public List<DiskretsInputSignals> GetDiskretsSignals()
        {
            List<DiskretsInputSignals> diskretsSignals = new List<DiskretsInputSignals>();
            // The fixed bound of 64 relies on 8 base words giving 64 base names and on the number
            // array holding 64 entries.
            List<string> bd = this.GetBDDiskretsSignals(this._numberBDInputsDiscretSignal);
            List<string> diskrets = this.GetDiskretsSignals(this._numberInputsDiscretSignal);
            for (int i = 0; i < 64; i++)
            {
                diskretsSignals.Add(new DiskretsInputSignals(bd[i], diskrets[i]));
            }
            return diskretsSignals;
        }

        public List<string> GetAnalogSignals()
        {
            List<string> analogs = new List<string>();
            for (int i = 0; i < this._numberInputBDAnalog.Length; i++)
            {
                analogs.Add(Validator.Get(_numberInputBDAnalog[i], CommandsList.AnalogSignals));
            }
            return analogs;
        }

        /// <summary>
        /// Splits each word into eight two-bit fields, starting from the low bits, and looks up
        /// each value 0–3 in CommandsList.Bases. The shifts bring each field down to the low bits.
        /// For example, word 0x0024 has bits 2–3 = 01 and bits 4–5 = 10, which gives base indices 1
        /// and 2 for the word's second and third signals.
        /// </summary>
        private List<string> GetBDDiskretsSignals(ushort[] values)
        {
            List<string> bd = new List<string>();
            for (int i = 0; i < values.Length; i++)
            {
                bd.Add(Validator.Get(Common.GetBits(values[i], 0, 1), CommandsList.Bases));
                bd.Add(Validator.Get((ushort)(Common.GetBits(values[i], 2, 3) >> 2), CommandsList.Bases));
                bd.Add(Validator.Get((ushort)(Common.GetBits(values[i], 4, 5) >> 4), CommandsList.Bases));
                bd.Add(Validator.Get((ushort)(Common.GetBits(values[i], 6, 7) >> 6), CommandsList.Bases));
                bd.Add(Validator.Get((ushort)(Common.GetBits(values[i], 8, 9) >> 8), CommandsList.Bases));
                bd.Add(Validator.Get((ushort)(Common.GetBits(values[i], 10, 11) >> 10), CommandsList.Bases));
                bd.Add(Validator.Get((ushort)(Common.GetBits(values[i], 12, 13) >> 12), CommandsList.Bases));
                bd.Add(Validator.Get((ushort)(Common.GetBits(values[i], 14, 15) >> 14), CommandsList.Bases));
            }
            return bd;
        }

        private List<string> GetDiskretsSignals(ushort[] values)
        {
            List<string> diskrets = new List<string>();
            // The bases are decoded again from the stored base words rather than passed in, so
            // entry i of values is matched with the base of signal i.
            List<string> bd = this.GetBDDiskretsSignals(this._numberBDInputsDiscretSignal);
            List<string>[] signals = { CommandsList.RelaysSignals, CommandsList.Faults, CommandsList.Parameters, CommandsList.Gooses };
            for (int i = 0; i < values.Length; i++)
            {
                // Each number is decoded against the list of its base (in the order of
                // CommandsList.Bases), as FillStructForWriteSignals encodes it.
                diskrets.Add(Validator.Get(values[i], signals[CommandsList.Bases.IndexOf(bd[i])]));
            }
            return diskrets;
        }
    }
}
