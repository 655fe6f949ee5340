/*
 * Describes the font used for printing; a new instance defaults to plain, neither bold nor italic,
 * 10-point Times New Roman.
 */
namespace SYREDOR.Forms
{
    public class PrintSettings
    {
        public string Font { get; set; }
        public bool FontItalic { get; set; }
        public bool FontBold { get; set; }
        public int FontSize { get; set; }

        public PrintSettings()
        {
            this.Font = "Times New Roman";
            this.FontItalic = this.FontBold = false;
            this.FontSize = 10;
        }
    }
}
