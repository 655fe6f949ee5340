using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using SYREDOR.Devices.Structures;

namespace SYREDOR.Forms.Export
{
    /// <summary>
    /// Экспорт структуры уставок в HTML: XML-сериализация структуры и XSLT-преобразование.
    /// </summary>
    public static class HtmlExport
    {
        /// <summary>
        /// Спрашивает путь файла и сохраняет в него HTML по шаблону xslt
        /// </summary>
        /// <param name="xslt">Текст XSLT-шаблона</param>
        /// <param name="fileName">Имя файла без расширения, предлагаемое в диалоге</param>
        /// <param name="structure">Структура уставок</param>
        /// <returns>Текст для строки состояния; пустая строка - сохранение отменено</returns>
        public static string ExportGroupMain(string xslt, string fileName, StructBase structure)
        {
            using (SaveFileDialog dialog = new SaveFileDialog
            {
                FileName = fileName + ".html",
                Filter = "HTML|*.html",
                DefaultExt = "html",
                AddExtension = true
            })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return string.Empty;
                }
                try
                {
                    Export(xslt, dialog.FileName, structure);
                    return $"Файл {dialog.FileName} сохранен";
                }
                catch (Exception e)
                {
                    return $"Ошибка сохранения HTML: {e.Message}";
                }
            }
        }

        /// <summary>
        /// Сериализует структуру (XmlSerializer ее собственного типа), преобразует по шаблону
        /// xslt и записывает результат в файл path (настройки вывода берутся из xsl:output)
        /// </summary>
        /// <param name="xslt">Текст XSLT-шаблона</param>
        /// <param name="path">Путь файла HTML</param>
        /// <param name="structure">Структура уставок</param>
        public static void Export(string xslt, string path, StructBase structure)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            using (XmlReader xsltReader = XmlReader.Create(new StringReader(xslt)))
            {
                transform.Load(xsltReader);
            }

            using (MemoryStream stream = new MemoryStream())
            {
                new XmlSerializer(structure.GetType()).Serialize(stream, structure);
                stream.Position = 0;
                XPathDocument input = new XPathDocument(stream);
                using (XmlWriter writer = XmlWriter.Create(path, transform.OutputSettings))
                {
                    transform.Transform(input, writer);
                }
            }
        }
    }
}
