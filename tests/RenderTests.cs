/*
 * Checks RenderUtils textures and Font3D text by drawing into the shared GlContext and reading the
 * pixels back. ReadTexture fetches level 0 of a texture name along with its width. Draw renders
 * "Wi" and returns the leftmost and rightmost columns that hold any red. Each test runs its steps
 * inside GlContext.Run, so the context is current throughout.
 */
using System;
using System.Drawing;
using sk.allanix.sphere.gui.render;
using Xunit;

namespace sk.allanix.sphere.tests
{
    public class RenderTests
    {
        private static byte[] ReadTexture(int place, int format, int bytes, out int width)
        {
            int height;
            GlContext.glBindTexture(GlContext.GL_TEXTURE_2D, place);
            GlContext.glGetTexLevelParameteriv(GlContext.GL_TEXTURE_2D, 0, GlContext.GL_TEXTURE_WIDTH, out width);
            GlContext.glGetTexLevelParameteriv(GlContext.GL_TEXTURE_2D, 0, GlContext.GL_TEXTURE_HEIGHT, out height);
            // bytes must match the channel count of format, because the buffer is sized from it.
            // The widths read here (4, 512 and 256) make each row a multiple of 4 bytes, so GL's
            // default row alignment adds no padding.
            byte[] pixels = new byte[width * height * bytes];
            GlContext.glGetTexImage(GlContext.GL_TEXTURE_2D, 0, format, GlContext.GL_UNSIGNED_BYTE, pixels);
            return pixels;
        }

        [Fact]
        public void TextureHoldsTheImagePixels()
        {
            GlContext.Run(delegate
            {
                foreach (bool alpha in new bool[] { false, true })
                {
                    foreach (bool mipmap in new bool[] { false, true })
                    {
                        // A new Bitmap starts transparent black, so only the two set pixels carry
                        // colour.
                        Bitmap image = new Bitmap(4, 4);
                        image.SetPixel(1, 2, Color.FromArgb(alpha ? 128 : 255, 10, 20, 30));
                        image.SetPixel(3, 3, Color.White);
                        RenderUtils.SetTexture(image, 7, mipmap, alpha);

                        int width;
                        int bytes = alpha ? 4 : 3;
                        byte[] pixels = ReadTexture(7, alpha ? GlContext.GL_BGRA : GlContext.GL_BGR, bytes, out width);
                        Assert.Equal(4, width);
                        // Row 2, column 1 of the bitmap is pixel 9 of the texture: 27 bytes in
                        // without alpha and 36 with it. Its colour must come back in BGR order.
                        int at = (2 * 4 + 1) * bytes;
                        Assert.Equal(new byte[] { 30, 20, 10 }, new byte[] { pixels[at], pixels[at + 1], pixels[at + 2] });
                        Assert.Equal(255, pixels[15 * bytes]);
                        if (alpha)
                        {
                            Assert.Equal(128, pixels[at + 3]);
                            // Pixel (0,0) was never set, so its alpha stays 0.
                            Assert.Equal(0, pixels[3]);
                        }
                    }
                }
            });
        }

        [Fact]
        public void LabelTexturesHoldTheirText()
        {
            GlContext.Run(delegate
            {
                int width;
                RenderUtils.CreateLabelTexture("Next window", 8, false);
                byte[] label = ReadTexture(8, GlContext.GL_BGR, 3, out width);
                Assert.Equal(512, width);
                Color back = SystemColors.InactiveCaption;
                // The first pixel must be the InactiveCaption background. The count below treats
                // any pixel whose blue differs from it as text, which must cover some of the label
                // but not all of it.
                Assert.Equal(new byte[] { back.B, back.G, back.R }, new byte[] { label[0], label[1], label[2] });
                int text = 0;
                for (int i = 0; i < label.Length; i += 3)
                {
                    if (label[i] != back.B) text++;
                }
                Assert.InRange(text, 20, 3000);

                RenderUtils.CreateIconLabelTexture("Notes", 9, true);
                byte[] icon = ReadTexture(9, GlContext.GL_BGRA, 4, out width);
                Assert.Equal(256, width);
                Assert.Equal(0, icon[3]);
                Assert.Contains((byte)255, icon);

                RenderUtils.deleteTexture(9);
                Assert.False(GlContext.glIsTexture(9));
            });
        }

        // Columns of the drawable where the text left pixels
        private static int[] Draw(Font3D font, FontHorizontalAlignment halign)
        {
            // Clearing first means every red pixel found comes from this string, and glFinish
            // makes sure drawing is done before the read.
            GlContext.glClear(GlContext.GL_COLOR_BUFFER_BIT);
            font.RenderString("Wi", FontVerticalAlignment.Middle, halign);
            GlContext.glFinish();
            byte[] pixels = new byte[GlContext.WIDTH * GlContext.HEIGHT * 4];
            GlContext.glReadPixels(0, 0, GlContext.WIDTH, GlContext.HEIGHT, GlContext.GL_RGBA, GlContext.GL_UNSIGNED_BYTE, pixels);
            int min = GlContext.WIDTH;
            int max = -1;
            // Pixel i/4 lies in column (i/4) % WIDTH. If nothing is drawn, the result stays
            // {WIDTH, -1}.
            for (int i = 0; i < pixels.Length; i += 4)
            {
                if (pixels[i] > 0)
                {
                    min = Math.Min(min, i / 4 % GlContext.WIDTH);
                    max = Math.Max(max, i / 4 % GlContext.WIDTH);
                }
            }
            return new int[] { min, max };
        }

        [Fact]
        public void TextIsDrawnWhereItIsAligned()
        {
            GlContext.Run(delegate
            {
                GlContext.glViewport(0, 0, GlContext.WIDTH, GlContext.HEIGHT);
                GlContext.glMatrixMode(GlContext.GL_PROJECTION);
                GlContext.glLoadIdentity();
                // The view spans 4 units across 128 columns, or 32 pixels per unit, with x = 0 at
                // column 64.
                GlContext.glOrtho(-2, 2, -1, 1, -1, 1);
                GlContext.glMatrixMode(GlContext.GL_MODELVIEW);
                GlContext.glLoadIdentity();
                int middle = GlContext.WIDTH / 2;

                Font3D font = new Font3D("", "Arial", 32, 96, 0, 20, 0.1f, 0.01f, true, 0, 0, false, false, false, false);
                int[] left = Draw(font, FontHorizontalAlignment.Left);
                // Left alignment starts the text at the origin, allowing a few columns of side
                // bearing, and the text must reach at least 20 columns to the right.
                Assert.InRange(left[0], middle - 1, middle + 8);
                Assert.InRange(left[1], middle + 20, GlContext.WIDTH);
                int[] right = Draw(font, FontHorizontalAlignment.Right);
                // Right alignment ends the text at the origin, so all of it lies left of column
                // 64.
                Assert.InRange(right[0], 0, middle - 20);
                Assert.InRange(right[1], 0, middle);
                int[] center = Draw(font, FontHorizontalAlignment.Center);
                Assert.True(center[0] < middle && center[1] > middle);

                font.Dispose();
                // After Dispose the string draws nothing, so no column is found and the maximum
                // stays -1.
                Assert.Equal(-1, Draw(font, FontHorizontalAlignment.Left)[1]);
            });
        }
    }
}
