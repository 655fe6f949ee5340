using SYREDOR.Devices;

namespace SYREDOR.Forms.FileSharing
{
    /// <summary>
    /// "Работа с файлами" для устройств прежних серий: тот же обмен, что и FileSharing.
    /// </summary>
    public class FileSharingOld : FileSharing
    {
        public FileSharingOld()
        {
        }

        public FileSharingOld(Device device) : base(device)
        {
        }
    }
}
