// Stand-in for Tao.Platform.Windows (no registry serves the Tao framework). WGL and GDI exist only
// on Windows, so this plain replacement does their work with System.Drawing and Mesa's libGL:
// a GDI font is a System.Drawing font behind a handle, the device context is the current GL
// drawable, and a glyph's display list is its flattened outline, flat (not extruded), ending with
// a move by the glyph's advance. Metrics are in em units, measured from the selected font.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Tao.OpenGl;

namespace Tao.Platform.Windows
{
    public static class Gdi
    {
        public const int FW_BOLD = 700;
        public const int OUT_TT_PRECIS = 4;
        public const int ANTIALIASED_QUALITY = 4;

        [StructLayout(LayoutKind.Sequential)]
        public struct GLYPHMETRICSFLOAT
        {
            public float gmfBlackBoxY;
            public float gmfCellIncX;
        }

        // Fonts selected into each device context
        private static Hashtable selected = new Hashtable();

        public static IntPtr CreateFont(int height, int width, int escapement, int orientation, int weight, bool italic, bool underline, bool strikeout, int charSet, int outputPrecision, int clipPrecision, int quality, int pitchAndFamily, string faceName)
        {
            FontStyle style = FontStyle.Regular;
            if (weight >= FW_BOLD) style |= FontStyle.Bold;
            if (italic) style |= FontStyle.Italic;
            if (underline) style |= FontStyle.Underline;
            if (strikeout) style |= FontStyle.Strikeout;
            Font font = new Font(faceName, Math.Max(1, Math.Abs(height)), style, GraphicsUnit.Pixel);
            return GCHandle.ToIntPtr(GCHandle.Alloc(font));
        }

        public static IntPtr SelectObject(IntPtr hdc, IntPtr obj)
        {
            object old = selected[hdc];
            selected[hdc] = obj;
            return old == null ? IntPtr.Zero : (IntPtr)old;
        }

        public static bool DeleteObject(IntPtr obj)
        {
            GCHandle handle = GCHandle.FromIntPtr(obj);
            ((Font)handle.Target).Dispose();
            handle.Free();
            return true;
        }

        internal static Font SelectedFont(IntPtr hdc)
        {
            object obj = selected[hdc];
            return obj == null ? null : (Font)GCHandle.FromIntPtr((IntPtr)obj).Target;
        }
    }

    public static class Wgl
    {
        public const int WGL_FONT_LINES = 0;
        public const int WGL_FONT_POLYGONS = 1;

        private const int GL_LINE_LOOP = 0x0002;
        private const int GL_POLYGON = 0x0009;
        private const int GL_COMPILE = 0x1300;

        [DllImport("libGL.so.1")] private static extern IntPtr glXGetCurrentDrawable();
        [DllImport("libGL.so.1")] private static extern void glNewList(int list, int mode);
        [DllImport("libGL.so.1")] private static extern void glEndList();
        [DllImport("libGL.so.1")] private static extern void glBegin(int mode);
        [DllImport("libGL.so.1")] private static extern void glEnd();
        [DllImport("libGL.so.1")] private static extern void glVertex2f(float x, float y);

        public static IntPtr wglGetCurrentDC()
        {
            return glXGetCurrentDrawable();
        }

        public static bool wglUseFontOutlines(IntPtr hdc, int first, int count, int listBase, float deviation, float extrusion, int format, Gdi.GLYPHMETRICSFLOAT[] glyphMetrics)
        {
            Font font = Gdi.SelectedFont(hdc);
            if (font == null)
            {
                return false;
            }
            // outlines are taken on a large em and scaled down to em units
            const float em = 1000;
            FontFamily family = font.FontFamily;
            float baseline = em * family.GetCellAscent(font.Style) / family.GetEmHeight(font.Style);
            StringFormat typographic = new StringFormat(StringFormat.GenericTypographic);
            typographic.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            using (Font large = new Font(family, em, font.Style, GraphicsUnit.Pixel))
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics gfx = Graphics.FromImage(bitmap))
            {
                for (int i = 0; i < count; i++)
                {
                    string glyph = ((char)(first + i)).ToString();
                    GraphicsPath path = new GraphicsPath();
                    path.AddString(glyph, family, (int)font.Style, em, PointF.Empty, typographic);
                    path.Transform(new Matrix(1 / em, 0, 0, -1 / em, 0, baseline / em));
                    // an empty outline (a space) has no points to read
                    PointF[] points = new PointF[0];
                    byte[] types = new byte[0];
                    if (path.PointCount > 0)
                    {
                        path.Flatten(null, Math.Max(deviation, 0.001f));
                        points = path.PathPoints;
                        types = path.PathTypes;
                    }
                    glyphMetrics[i].gmfCellIncX = gfx.MeasureString(glyph, large, PointF.Empty, typographic).Width / em;
                    glyphMetrics[i].gmfBlackBoxY = path.GetBounds().Height;

                    // one figure after another, then the move to the next glyph
                    glNewList(listBase + i, GL_COMPILE);
                    for (int j = 0; j < points.Length; j++)
                    {
                        if ((types[j] & 0x07) == 0)
                        {
                            if (j > 0) glEnd();
                            glBegin(format == WGL_FONT_POLYGONS ? GL_POLYGON : GL_LINE_LOOP);
                        }
                        glVertex2f(points[j].X, points[j].Y);
                    }
                    if (points.Length > 0) glEnd();
                    Gl.glTranslatef(glyphMetrics[i].gmfCellIncX, 0, 0);
                    glEndList();
                    path.Dispose();
                }
            }
            return true;
        }
    }
}
