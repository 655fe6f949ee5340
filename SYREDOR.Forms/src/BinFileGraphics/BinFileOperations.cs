namespace SYREDOR.Forms.BinFileGraphics
{
    /// <summary>
    /// Чтение файла графики
    /// </summary>
    public static class BinFileOperations
    {
        /// <summary>
        /// Файл из байт, прочитанных из устройства (младший байт слова первым)
        /// </summary>
        public static BinFileStruct BytesToStruct(byte[] readBytes)
        {
            BinFileStruct binFile = new BinFileStruct();
            binFile.InitStruct(readBytes);
            return binFile;
        }
    }
}
