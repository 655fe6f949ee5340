using System;
using System.IO;
using System.Linq;
using System.Text;

namespace SYREDOR.DeviceSimulator
{
    /// <summary>
    /// Файловая система устройства-заглушки: файлы лежат в папке, заданной ключом --files.
    /// Запрос - слова, записанные с 0xE000, ответ кладется с 0xE100 (протокол описан в
    /// SYREDOR.Devices.MemoryEntityClasses.FileOperations.FileDriver).
    /// </summary>
    public class FileStore
    {
        public const int REQUEST_ADDRESS = 0xE000;
        public const int ANSWER_ADDRESS = 0xE100;
        public const int REQUEST_WORDS = 116;
        public const int ANSWER_WORDS = 84;
        private const int NAME_WORDS = 32;
        private const int PART_BYTES = 160;

        private readonly string _folder;

        public FileStore(string folder)
        {
            this._folder = folder;
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Выполняет запрос и возвращает слова ответа
        /// </summary>
        public ushort[] Handle(ushort[] request)
        {
            var answer = new ushort[ANSWER_WORDS];
            int offset = (request[1] << 16) | request[2];
            int count = Math.Min((int)request[3], PART_BYTES);
            string name = Encoding.ASCII.GetString(request.Skip(4).Take(NAME_WORDS)
                .SelectMany(w => new[] { (byte)(w >> 8), (byte)w }).ToArray()).TrimEnd('\0');
            string path = Path.Combine(this._folder, Path.GetFileName(name));
            try
            {
                switch (request[0])
                {
                    case 1:
                        if (!File.Exists(path)) return Status(answer, 1);
                        byte[] file = File.ReadAllBytes(path);
                        byte[] part = file.Skip(offset).Take(count).ToArray();
                        answer[1] = (ushort)(file.Length >> 16);
                        answer[2] = (ushort)file.Length;
                        PutBytes(answer, part);
                        break;
                    case 2:
                        byte[] data = request.Skip(4 + NAME_WORDS).SelectMany(w => new[] { (byte)w, (byte)(w >> 8) }).Take(count).ToArray();
                        using (var stream = new FileStream(path, offset == 0 ? FileMode.Create : FileMode.Open))
                        {
                            stream.Position = offset;
                            stream.Write(data, 0, data.Length);
                        }
                        break;
                    case 3:
                        if (!File.Exists(path)) return Status(answer, 1);
                        File.Delete(path);
                        break;
                    default:
                        PutBytes(answer, Encoding.ASCII.GetBytes("Unknown operation"));
                        return Status(answer, 2);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                PutBytes(answer, Encoding.ASCII.GetBytes(e.Message).Take(PART_BYTES).ToArray());
                return Status(answer, 2);
            }
            return answer;
        }

        private static ushort[] Status(ushort[] answer, ushort status)
        {
            answer[0] = status;
            return answer;
        }

        /// <summary>
        /// Данные ответа: число байт и байты, младший байт слова первым
        /// </summary>
        private static void PutBytes(ushort[] answer, byte[] bytes)
        {
            answer[3] = (ushort)bytes.Length;
            for (int i = 0; i < bytes.Length; i++)
            {
                answer[4 + i / 2] |= (ushort)(bytes[i] << (i % 2 * 8));
            }
        }
    }
}
