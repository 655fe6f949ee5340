using System.Collections.Generic;
using System.Xml.Serialization;

namespace SYREDOR.MRUNIVERSAL.Configuration.Structures
{
    #region [Подписи для экспорта]

    /// <summary>
    /// Подписи сигналов для экспорта: по умолчанию, из устройства, пользовательские
    /// </summary>
    public class SignaturesForSaveXml
    {
        /// <summary>
        /// Подписи по умолчанию
        /// </summary>
        public List<string> DefaultSignals { get; set; } = new List<string>();

        /// <summary>
        /// Подписи, записанные в устройстве
        /// </summary>
        public List<string> DeviceSignals { get; set; } = new List<string>();

        /// <summary>
        /// Подписи пользователя
        /// </summary>
        public List<string> UserSignals { get; set; } = new List<string>();
    }

    /// <summary>
    /// Подписи сигналов осциллографа для экспорта: по умолчанию, из устройства, пользовательские
    /// </summary>
    public class SignaturesOscXml
    {
        /// <summary>
        /// Подписи по умолчанию
        /// </summary>
        public List<string> DefaultSignals { get; set; } = new List<string>();

        /// <summary>
        /// Подписи, записанные в устройстве
        /// </summary>
        public List<string> DeviceSignals { get; set; } = new List<string>();

        /// <summary>
        /// Подписи пользователя
        /// </summary>
        public List<string> UserSignals { get; set; } = new List<string>();
    }

    #endregion [Подписи для экспорта]

    #region [Файлы подписей устройства]

    /// <summary>
    /// Список строк файла подписей: элементы MessagesList подряд
    /// </summary>
    public class MessagesListXml
    {
        /// <summary>
        /// Строки по порядку
        /// </summary>
        [XmlElement(ElementName = "MessagesList")]
        public List<string> MessagesList { get; set; } = new List<string>();
    }

    /// <summary>
    /// Файл подписей сигналов устройства. Корневой элемент - тип устройства (задается при чтении).
    /// </summary>
    public class ListsOfConfigurations
    {
        /// <summary>
        /// Подписи сигналов
        /// </summary>
        [XmlElement(ElementName = "SignalsList")]
        public MessagesListXml SignalsList { get; set; } = new MessagesListXml();
    }

    /// <summary>
    /// Файл подписей сигналов осциллографа. Корневой элемент - тип устройства (задается при
    /// чтении).
    /// </summary>
    public class SignaturesForOsc
    {
        /// <summary>
        /// Подписи дискретных входов
        /// </summary>
        [XmlElement(ElementName = "SignaturesDiskrets")]
        public MessagesListXml SignaturesDiskrets { get; set; } = new MessagesListXml();

        /// <summary>
        /// Подписи каналов осциллографа
        /// </summary>
        [XmlElement(ElementName = "SignaturesChannels")]
        public MessagesListXml SignaturesChannels { get; set; } = new MessagesListXml();

        /// <summary>
        /// Все подписи осциллографа (дискретные входы, затем каналы)
        /// </summary>
        [XmlElement(ElementName = "Signatures")]
        public MessagesListXml Signatures { get; set; } = new MessagesListXml();
    }

    #endregion [Файлы подписей устройства]
}
