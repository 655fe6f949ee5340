/*
 * Groups indicator strings with an id, a type code and the print settings to use for them.
 */
using System.Collections.Generic;

namespace SYREDOR.Forms
{
    public class IndicatorsList
    {
        /// <summary>
        /// Stays null unless the four-argument constructor passes a list, so readers must check it
        /// before iterating.
        /// </summary>
        public List<string> Indicators { get; set; } = null;
        public int Id { get; set; }
        public int Type { get; set; }
        public PrintSettings Settings { get; set; }

        public IndicatorsList() {}

        public IndicatorsList(int id)
        {
            this.Id = id;
            this.Type = 0;
            this.Settings = new PrintSettings();
        }

        public IndicatorsList(int id, int type, List<string> indicators, PrintSettings settings)
        {
            this.Id = id;
            this.Type = type;
            this.Indicators = indicators;
            this.Settings = settings;
        }
    }
}
