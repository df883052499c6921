using System;
using ImageMagick;

namespace SoldeRo
{
    public static class ImageHelper
    {
        /// <summary>
        /// Shrinks the picture to fit within width×height, keeping its shape, and writes it to
        /// newFile.
        /// </summary>
        public static bool ResizeImage(string newFile, string sourceFile, int width, int height)
        {
            try
            {
                using (var image = new MagickImage(sourceFile))
                {
                    image.Resize(new MagickGeometry((uint)width, (uint)height));
                    image.Write(newFile);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error("ImageHelper.ResizeImage:" + ex.Message);
                return false;
            }
        }
    }
}
