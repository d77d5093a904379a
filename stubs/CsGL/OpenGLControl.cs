// Replacement for the CsGL OpenGL binding's control: a GLX context on the control's own X window
// under Mono's WinForms, made current as soon as the control is constructed.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CsGL.OpenGL
{
    public class OpenGLControl : Control
    {
        private const string GLLib = "libGL.so.1";
        private const int GLX_RGBA = 4;
        private const int GLX_DOUBLEBUFFER = 5;
        private const int GLX_DEPTH_SIZE = 12;

        private IntPtr pDisplay;
        private IntPtr pContext;

        [DllImport(GLLib)] private static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);
        [DllImport(GLLib)] private static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr shareList, bool direct);
        [DllImport(GLLib)] private static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
        [DllImport(GLLib)] private static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);

        public OpenGLControl()
        {
            // WinForms paints nothing here: every pixel comes from OpenGL.
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            IntPtr window = Handle;

            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            pDisplay = (IntPtr)x11.GetField("DisplayHandle", flags).GetValue(null);
            int screen = (int)x11.GetField("ScreenNo", flags).GetValue(null);

            IntPtr visual = glXChooseVisual(pDisplay, screen, new int[] { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_DEPTH_SIZE, 16, 0 });
            pContext = glXCreateContext(pDisplay, visual, IntPtr.Zero, true);
            glXMakeCurrent(pDisplay, window, pContext);
            InitGLContext();
        }

        protected virtual void InitGLContext()
        {
        }

        public virtual void glDraw()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            glXMakeCurrent(pDisplay, Handle, pContext);
            glDraw();
            glXSwapBuffers(pDisplay, Handle);
        }
    }
}
