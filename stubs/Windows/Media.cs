// Stand-in for the Windows Runtime: images, transforms and the visual tree of Windows.UI.Xaml.Media.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;
using Windows.Foundation;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Media
{
    public class ImageSource
    {
    }

    public class GeneralTransform
    {
        /// <summary>
        /// Answers the point unchanged; a Windows transform maps it between the two elements'
        /// coordinates.
        /// </summary>
        public Point TransformPoint(Point point)
        {
            return point;
        }
    }

    public static class VisualTreeHelper
    {
        public static IReadOnlyList<Popup> GetOpenPopups(Window window)
        {
            return window.OpenPopups.AsReadOnly();
        }
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        private SKBitmap _bitmap;

        public int DecodePixelWidth { get; set; }

        public int DecodePixelHeight { get; set; }

        /// <summary>
        /// Decodes the stream, scaled to the decode size where one is set.
        /// </summary>
        public Task SetSourceAsync(Stream streamSource)
        {
            var bitmap = SKBitmap.Decode(streamSource);
            if (bitmap == null)
                throw new InvalidDataException("The stream holds no image that can be decoded.");
            // When only one decode size is set, the other side keeps its stored size here, so
            // 40×30 with width 20 gives 20×30, whereas Windows keeps the aspect ratio and gives
            // 20×15.
            var width = DecodePixelWidth > 0 ? DecodePixelWidth : bitmap.Width;
            var height = DecodePixelHeight > 0 ? DecodePixelHeight : bitmap.Height;
            _bitmap = width == bitmap.Width && height == bitmap.Height
                ? bitmap
                : bitmap.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear));
            return Task.CompletedTask;
        }
    }
}
