// Stand-in for the Windows Runtime: files and the file picker of Windows.Storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;

namespace Windows.Storage
{
    public enum FileAccessMode
    {
        Read
    }

    public class StorageFile
    {
        private readonly string _path;

        public StorageFile(string path)
        {
            _path = path;
            Properties = new StorageItemContentProperties(path);
        }

        public StorageItemContentProperties Properties { get; private set; }

        public Task<Stream> OpenAsync(FileAccessMode accessMode)
        {
            return Task.FromResult<Stream>(File.OpenRead(_path));
        }
    }

    public class StorageItemContentProperties
    {
        private readonly string _path;

        public StorageItemContentProperties(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Reads the stored width and height from the image file's header.
        /// </summary>
        public Task<ImageProperties> GetImagePropertiesAsync()
        {
            using (var codec = SKCodec.Create(_path))
            {
                if (codec == null)
                    throw new InvalidDataException("Not an image: " + _path);
                return Task.FromResult(new ImageProperties
                {
                    Width = (uint)codec.Info.Width,
                    Height = (uint)codec.Info.Height
                });
            }
        }
    }

    public class ImageProperties
    {
        public uint Width { get; set; }

        public uint Height { get; set; }
    }
}

namespace Windows.Storage.Pickers
{
    public enum PickerViewMode
    {
        Thumbnail
    }

    public enum PickerLocationId
    {
        PicturesLibrary
    }

    /// <summary>
    /// No one picks: the user's Pictures folder stands for the pictures library, and the first
    /// file there by name whose extension is in the filter is the one picked.
    /// </summary>
    public class FileOpenPicker
    {
        public PickerViewMode ViewMode { get; set; }

        public PickerLocationId SuggestedStartLocation { get; set; }

        public IList<string> FileTypeFilter { get; } = new List<string>();

        public Task<StorageFile> PickSingleFileAsync()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            var path = folder.Length == 0
                ? null
                : Directory.GetFiles(folder)
                    .Where(p => FileTypeFilter.Contains(Path.GetExtension(p), StringComparer.OrdinalIgnoreCase))
                    .OrderBy(p => p, StringComparer.Ordinal)
                    .FirstOrDefault();
            // No matching file answers null, as when the user cancels.
            return Task.FromResult(path == null ? null : new StorageFile(path));
        }
    }
}
