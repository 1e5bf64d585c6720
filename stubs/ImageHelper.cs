// Replaces the maker's common library (Obremex.CommonLib), which is not available.
// This file stands for its image helper: reading an image's size and resizing an image file.
using System.Drawing;
using System.Drawing.Imaging;

namespace Obremex.CommonLib.Image
{
    public class ImageHelper
    {
        // Size.Empty when the file can't be read.
        public static Size getImageSize(string path)
        {
            try
            {
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(path))
                {
                    return img.Size;
                }
            }
            catch
            {
                return Size.Empty;
            }
        }

        // Resizes src to width x height and saves it to dest in the source's format;
        // 0 for width or height keeps the aspect ratio.
        public static void Zoom(string src, string dest, int width, int height)
        {
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(src))
            {
                if (width == 0)
                    width = img.Width * height / img.Height;
                else if (height == 0)
                    height = img.Height * width / img.Width;
                ImageFormat format = new ImageFormat(img.RawFormat.Guid);
                using (Bitmap bmp = new Bitmap(width, height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.DrawImage(img, 0, 0, width, height);
                    }
                    bmp.Save(dest, format);
                }
            }
        }
    }
}
