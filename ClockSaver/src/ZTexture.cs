/*
 * Wraps one OpenGL texture loaded from a zip entry and keeps its GL name, decoded Bitmap, entry
 * name and alpha flag. The constructor does the load through Utility.LoadTexture, so it needs a
 * current GL context. ToFile writes only the alpha flag and the bare file name.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using CsGL.OpenGL;
using ICSharpCode.SharpZipLib.Zip;

namespace ClockSaver
{
    public class ZTexture
    {
        public uint OpenGLID;
        public Bitmap Bitmap;
        public string FileName;
        public bool Alpha;
        #region constructor
        public ZTexture(string parFileName, string parZipName, bool parAlpha)
        {
            uint[] t = new uint[1];
            Alpha = parAlpha;
            if (Utility.LoadTexture(parFileName, parZipName, ref t, Alpha, ref Bitmap))
            {
                FileName = parFileName;
                OpenGLID = t[0];
            }
            else
            {
                OpenGLID = 0;
                // Every load failure, not only a missing entry, comes out as
                // FileNotFoundException.
                throw new FileNotFoundException();
            }
        }
        #endregion constructor
        #region public methods
        public void ToFile(BinaryWriter w)
        {
            string s = Utility.StripPath(FileName);
            // Record layout: one alpha byte (1 or 0), one byte holding the name's character count,
            // then the name's characters.
            w.Write((Byte)(Alpha ? 1 : 0));
            w.Write((Byte)s.Length);
            w.Write(s.ToCharArray());
        }
        #endregion public methods

    }
}
