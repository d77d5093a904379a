/*
 * Helpers for loading an image from a zip archive into a mipmapped OpenGL texture, releasing
 * textures, measuring squared vertex distance and cutting directory parts off file names.
 * LoadTexture opens the archive, decodes the entry into a Bitmap returned through pBmp, then flips
 * and uploads it; the upload calls need a current GL context.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using CsGL.OpenGL;
using ICSharpCode.SharpZipLib.Zip;

namespace ClockSaver
{
    public class Utility
    {
        public static ZTexture TextureFx;
        #region texture related
        /// <summary>
        /// parTexture must hold at least one element, because the generated texture name is written
        /// to parTexture[0]. Returns true only after the upload.
        /// </summary>
        public static bool LoadTexture(string parFileName, string parZipName, ref uint[] parTexture, bool Alpha, ref Bitmap pBmp)        // Load Bitmaps And Convert To Textures
        {
            ZipFile myZip = null;
            try
            {
                // Any zip or image failure returns false with pBmp unchanged and no texture
                // generated.
                myZip = new ZipFile(parZipName);
                ZipEntry myEntry = myZip.GetEntry(parFileName);
                pBmp = new Bitmap(myZip.GetInputStream(myEntry));
            }
            catch { if (myZip != null) myZip.Close(); return false; }

            Bitmap TextureImage=pBmp;
            BitmapData bmpData;
            Rectangle r;

            if (TextureImage != null)
            {
                // Rotate180FlipX amounts to a vertical flip, which turns the bitmap's top-down
                // rows into OpenGL's bottom-up row order.
                TextureImage.RotateFlip(RotateFlipType.Rotate180FlipX);
                r = new Rectangle(0, 0, TextureImage.Width, TextureImage.Height);
                // LockBits converts to the requested format, whose bytes lie in
                // blue-green-red(-alpha) order; this matches the GL_BGR or GL_BGRA source format
                // below.
                bmpData = TextureImage.LockBits(r, ImageLockMode.ReadOnly,
                                (Alpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb));

                GL.glGenTextures(1, parTexture);

                OpenGL.glBindTexture(GL.GL_TEXTURE_2D, parTexture[0]);
                GL.glTexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, GL.GL_LINEAR);
                // This minification filter samples mipmap levels, which gluBuild2DMipmaps
                // generates from the locked pixels.
                GL.glTexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MIN_FILTER, GL.GL_LINEAR_MIPMAP_NEAREST);

                GL.gluBuild2DMipmaps(GL.GL_TEXTURE_2D, (int)(Alpha ? GL.GL_RGBA : GL.GL_RGB), TextureImage.Width, TextureImage.Height,
                                Alpha ? GL.GL_BGRA : GL.GL_BGR, GL.GL_UNSIGNED_BYTE, bmpData.Scan0);
                TextureImage.UnlockBits(bmpData);
                // The bitmap is no longer read from its entry stream once uploaded.
                myZip.Close();

                return true;
            }
            return false;
        }
        public static void UnloadTexture(uint parTexId)
        {
            uint[] toDelete=new uint[1];
            toDelete[0]=parTexId;
            GL.glDeleteTextures(1,toDelete);
        }
        #endregion texture related

        /// <summary>
        /// Squared Euclidean distance, which needs no square root; e.g. (0,0,0) and (1,2,2) give 9.
        /// </summary>
        public static float Dist_sq(ZVertex v1, ZVertex v2)
        {
            return (v1.x - v2.x) * (v1.x - v2.x) +
                   (v1.y - v2.y) * (v1.y - v2.y) +
                   (v1.z - v2.z) * (v1.z - v2.z);
        }

        /// <summary>
        /// Keeps the text after the last backslash, e.g. a\b\c.bmp gives c.bmp; forward slashes are
        /// not treated as separators.
        /// </summary>
        public static string StripPath(string parFile)
        {
            string s = parFile;
            while (s.IndexOf('\\') >= 0) s = s.Substring(s.IndexOf('\\')+1);
            return s;
        }
    }
}
