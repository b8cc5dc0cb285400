// Stand-in for Tao.OpenGl (no registry serves the Tao framework): the members that the project
// calls, by P/Invoke into Mesa's libGL.so.1 and libGLU.so.1, with the real GL constant values.
using System;
using System.Runtime.InteropServices;

namespace Tao.OpenGl
{
    public static class Gl
    {
        private const string LIB = "libGL.so.1";

        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_TEXTURE_WRAP_S = 0x2802;
        public const int GL_TEXTURE_WRAP_T = 0x2803;
        public const int GL_LINEAR = 0x2601;
        public const int GL_LINEAR_MIPMAP_NEAREST = 0x2701;
        public const int GL_CLAMP_TO_EDGE = 0x812F;
        public const int GL_RGB8 = 0x8051;
        public const int GL_RGBA8 = 0x8058;
        public const int GL_BGR_EXT = 0x80E0;
        public const int GL_BGRA_EXT = 0x80E1;

        [DllImport(LIB)] public static extern void glBindTexture(int target, int texture);
        [DllImport(LIB)] public static extern void glDeleteTextures(int n, int[] textures);
        [DllImport(LIB)] public static extern void glTexParameteri(int target, int pname, int param);
        [DllImport(LIB)] public static extern void glTexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, IntPtr pixels);
        [DllImport(LIB)] public static extern int glGenLists(int range);
        [DllImport(LIB)] public static extern void glDeleteLists(int list, int range);
        [DllImport(LIB)] public static extern void glListBase(int listBase);
        [DllImport(LIB)] public static extern void glPushMatrix();
        [DllImport(LIB)] public static extern void glPopMatrix();
        [DllImport(LIB)] public static extern void glScalef(float x, float y, float z);
        [DllImport(LIB)] public static extern void glTranslatef(float x, float y, float z);

        [DllImport(LIB, EntryPoint = "glCallLists")]
        private static extern void glCallListsBytes(int n, int type, byte[] lists);

        // Font3D hands the text itself: one list offset per character, as its low byte
        public static void glCallLists(int n, int type, string lists)
        {
            byte[] offsets = new byte[n];
            for (int i = 0; i < n; i++)
            {
                offsets[i] = (byte)lists[i];
            }
            // The type argument is ignored here: each character is cut to its low byte and sent as
            // an unsigned byte, so a character above 255 calls a different list. Tao's own
            // glCallLists passes the given type through to OpenGL.
            glCallListsBytes(n, GL_UNSIGNED_BYTE, offsets);
        }
    }

    public static class Glu
    {
        [DllImport("libGLU.so.1")]
        public static extern int gluBuild2DMipmaps(int target, int internalFormat, int width, int height, int format, int type, IntPtr data);
    }
}
