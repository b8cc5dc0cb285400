/*
 * Gives tests one shared GLX context that renders into an offscreen 128 by 64 pixmap on the X
 * display, and declares the GL calls they use to read results back. The display, drawable and
 * context live in static fields and are created on the first Run; every later Run reuses them. Run
 * makes the context current on the calling thread, runs the steps, and releases the context even
 * when the steps throw.
 */
using System;
using System.Runtime.InteropServices;

namespace sk.allanix.sphere.tests
{
    // Test helper: a GLX context on an offscreen pixmap of the Xvfb display, and the GL calls
    // that the tests need for reading back
    public static class GlContext
    {
        /// <summary>
        /// Size of the pixmap, and so of the only area a draw can be read back from. RenderTests
        /// sizes its pixel buffer as WIDTH*HEIGHT*4.
        /// </summary>
        public const int WIDTH = 128;
        public const int HEIGHT = 64;

        private static IntPtr display;
        private static IntPtr drawable;
        private static IntPtr context;

        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr dpy);
        [DllImport("libX11.so.6")] private static extern IntPtr XCreatePixmap(IntPtr dpy, IntPtr d, int w, int h, int depth);
        [DllImport("libGL.so.1")] private static extern IntPtr glXChooseVisual(IntPtr dpy, int screen, int[] attribs);
        [DllImport("libGL.so.1")] private static extern IntPtr glXCreateContext(IntPtr dpy, IntPtr vis, IntPtr share, bool direct);
        [DllImport("libGL.so.1")] private static extern IntPtr glXCreateGLXPixmap(IntPtr dpy, IntPtr vis, IntPtr pixmap);
        [DllImport("libGL.so.1")] private static extern bool glXMakeCurrent(IntPtr dpy, IntPtr drawable, IntPtr ctx);

        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_TEXTURE_WIDTH = 0x1000;
        public const int GL_TEXTURE_HEIGHT = 0x1001;
        public const int GL_RGBA = 0x1908;
        public const int GL_BGR = 0x80E0;
        public const int GL_BGRA = 0x80E1;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_COLOR_BUFFER_BIT = 0x4000;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_MODELVIEW = 0x1700;

        [DllImport("libGL.so.1")] public static extern void glGetTexImage(int target, int level, int format, int type, byte[] pixels);
        [DllImport("libGL.so.1")] public static extern void glGetTexLevelParameteriv(int target, int level, int pname, out int value);
        [DllImport("libGL.so.1")] public static extern void glBindTexture(int target, int texture);
        [DllImport("libGL.so.1")] public static extern bool glIsTexture(int texture);
        [DllImport("libGL.so.1")] public static extern void glReadPixels(int x, int y, int w, int h, int format, int type, byte[] pixels);
        [DllImport("libGL.so.1")] public static extern void glViewport(int x, int y, int w, int h);
        [DllImport("libGL.so.1")] public static extern void glMatrixMode(int mode);
        [DllImport("libGL.so.1")] public static extern void glLoadIdentity();
        [DllImport("libGL.so.1")] public static extern void glOrtho(double l, double r, double b, double t, double n, double f);
        [DllImport("libGL.so.1")] public static extern void glClear(int mask);
        [DllImport("libGL.so.1")] public static extern void glFinish();

        // Runs the steps with the context current on the calling thread, creating it at the first call
        public static void Run(Action steps)
        {
            // A zero context marks the first call. The created objects are kept for the rest of
            // the process.
            if (context == IntPtr.Zero)
            {
                // A null name makes Xlib open the display named by the DISPLAY environment
                // variable, hence the hint to use xvfb-run.
                display = XOpenDisplay(null);
                Assert(display != IntPtr.Zero, "no X display: run under xvfb-run");
                IntPtr visual = glXChooseVisual(display, 0, new int[] { 4, 0 });
                context = glXCreateContext(display, visual, IntPtr.Zero, true);
                IntPtr pixmap = XCreatePixmap(display, XDefaultRootWindow(display), WIDTH, HEIGHT, 24);
                drawable = glXCreateGLXPixmap(display, visual, pixmap);
            }
            // A GL context is current per thread, and Run may be called from different threads, so
            // the context is made current on each call.
            Assert(glXMakeCurrent(display, drawable, context), "glXMakeCurrent failed");
            try
            {
                steps();
            }
            finally
            {
                // Releasing in finally lets the next Run, possibly on another thread, make the
                // context current, since GLX refuses a context that is still current elsewhere.
                glXMakeCurrent(display, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Setup failures throw InvalidOperationException with the message, apart from the test
        /// framework's asserts.
        /// </summary>
        private static void Assert(bool ok, string message)
        {
            if (!ok)
            {
                throw new InvalidOperationException(message);
            }
        }
    }
}
