using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace UniversalSample.Commons
{
    public class StorageHelper
    {
        private static StorageHelper _instance;

        public static StorageHelper Instance
        {
            get { return _instance ?? (_instance = new StorageHelper()); }
        }

        /// <summary>
        /// Answers the file the picker gives, or null when none is picked.
        /// </summary>
        public Task<StorageFile> PickSingleFileAsync(FileOpenPicker picker)
        {
            return picker.PickSingleFileAsync();
        }
    }
}
