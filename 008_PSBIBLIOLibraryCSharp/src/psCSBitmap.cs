/*
 * Loads image files into Bitmap objects and turns bitmaps into byte arrays.
 */
using System;
using System.Drawing;
using System.IO;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class psCSBitmap
    {
        public static Bitmap ConvertToBitmap(String fileName)
        {
            Bitmap bitmap;
            using (Stream bmpStream = File.Open(fileName, FileMode.Open))
            {
                using (Image image = Image.FromStream(bmpStream))
                {
                    // Copying detaches the result from the stream, which FromStream images need
                    // kept open, so both usings may dispose it.
                    bitmap = new Bitmap(image);
                }
            }
            return bitmap;
        }

        public static byte[] GetBytesOfImage(Bitmap img)
        {
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }
    }
}
