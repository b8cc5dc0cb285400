/*
 * Uploads GDI+ bitmaps into OpenGL 2D textures under a texture name the caller picks, and draws
 * text into bitmaps to make label textures. Each label method frees the name, draws onto a fresh
 * bitmap, then hands it to SetTexture, which deletes the name again, binds it, uploads the pixels
 * and disposes the bitmap. All calls need a current OpenGL context on the calling thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Tao.OpenGl;
using Tao.Platform.Windows;
using sk.allanix.sphere.environment;
using sk.allanix.sphere.config;

namespace sk.allanix.sphere.gui.render
{
    public class RenderUtils
    {

        // Sets texture from image
		public static void SetTexture(Bitmap image, int place, Boolean mipmap, Boolean alpha)
        {
		    // Any exception is written to the console and swallowed, so callers get no signal that
		    // the upload failed.
		    try
            {
                if (image == null)
                {
                    // A null image leaves the existing texture untouched.
                    return;
                }
                // delete old texture if exists
                int[] texNames = { place };
                // Deleting first frees the old storage under this name; binding the same number
                // afterwards reuses it for the new texture.
                Gl.glDeleteTextures(1, texNames);

                BitmapData bitmapdata;
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);

                Gl.glBindTexture(Gl.GL_TEXTURE_2D, place);
                if (alpha)
                {
                    // GDI+ keeps 32bpp ARGB pixels in blue, green, red, alpha byte order in
                    // memory, which is why the upload uses GL_BGRA_EXT.
                    bitmapdata = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    if (mipmap)
                    {
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_NEAREST);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);
                        // gluBuild2DMipmaps builds the whole mip chain, rescaling to power-of-two
                        // sizes first when needed; the label bitmaps here are already 512x32 and
                        // 256x64.
                        Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, Gl.GL_RGBA8, image.Width, image.Height, Gl.GL_BGRA_EXT, Gl.GL_UNSIGNED_BYTE, bitmapdata.Scan0);
                    }
                    else
                    {
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
                        Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGBA8, image.Width, image.Height, 0, Gl.GL_BGRA_EXT, Gl.GL_UNSIGNED_BYTE, bitmapdata.Scan0);
                    }
                }
                else
                {
                    // LockBits converts to 24bpp if needed and pads each row to four bytes,
                    // matching OpenGL's default unpack alignment of 4; a 10-pixel row takes 30
                    // bytes padded to 32.
                    bitmapdata = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    if (mipmap)
                    {
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_NEAREST);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);
                        Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, Gl.GL_RGB8, image.Width, image.Height, Gl.GL_BGR_EXT, Gl.GL_UNSIGNED_BYTE, bitmapdata.Scan0);
                    }
                    else
                    {
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_CLAMP_TO_EDGE);
                        Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_CLAMP_TO_EDGE);
                        Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGB8, image.Width, image.Height, 0, Gl.GL_BGR_EXT, Gl.GL_UNSIGNED_BYTE, bitmapdata.Scan0);
                    }
                }
                image.UnlockBits(bitmapdata);

                // The image is disposed here, so a caller must not use the bitmap after passing it
                // in.
                image.Dispose();
                GC.Collect();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        // Delete existing texture in video memory
        public static void deleteTexture(int i)
        {
            int[] texNames = { i };
            Gl.glDeleteTextures(1, texNames);
            GC.Collect();
        }

        // Creates label texture
		public static void CreateLabelTexture(string txt, int place, bool mipmap)
        {
            deleteTexture(place);
            // The bitmap is 32bpp ARGB by default but uploaded through the 24-bit path, so its
            // alpha channel is dropped.
            Bitmap im = new Bitmap(512,32);
            Graphics gfx = Graphics.FromImage(im);
            gfx.FillRectangle(SystemBrushes.InactiveCaption, 0, 0, 512, 32);
            Font f = new Font("Arial", 8);
            // Text starts 8 pixels in from the left and top of the 512x32 strip; longer text is
            // cut off at the bitmap edge.
            gfx.DrawString(txt, f, SystemBrushes.ActiveCaptionText , 8, 8);
            // release the drawing objects
            f.Dispose();
            gfx.Dispose();

            SetTexture(im, place, mipmap, false);
        }

        // Creates icon label texture
		public static void CreateIconLabelTexture(string txt, int place, bool mipmap)
        {
            deleteTexture(place);
            Bitmap im = new Bitmap(256,64,PixelFormat.Format32bppArgb);
            Graphics gfx = Graphics.FromImage(im);
            Font f = new Font("Tahoma", 20, FontStyle.Bold);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            // Centered alignment inside the visible clip bounds centers each line across the
            // 256-pixel width; the untouched background of a fresh ARGB bitmap stays fully
            // transparent.
            gfx.DrawString(txt, f, System.Drawing.Brushes.White, gfx.VisibleClipBounds, sf);
            // release the drawing objects
            sf.Dispose();
            f.Dispose();
            gfx.Dispose();
            // Rotate180FlipX amounts to a vertical flip only, turning the rows upside down without
            // mirroring the letters left to right.
            im.RotateFlip(RotateFlipType.Rotate180FlipX);

            SetTexture(im, place, mipmap, true);
        }

    }
}
