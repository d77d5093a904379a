// Replacement for the CsGL OpenGL binding, which can't be had: only the members that ClockSaver
// calls, each handed on to the system's OpenGL (libGL.so.1) and GLU (libGLU.so.1).
using System;
using System.Runtime.InteropServices;

namespace CsGL.OpenGL
{
    public struct GLUquadric
    {
        public IntPtr Handle;
    }

    public class OpenGL
    {
        private const string GLLib = "libGL.so.1";
        private const string GLULib = "libGLU.so.1";

        public const uint GL_TRIANGLES = 0x0004;
        public const uint GL_QUADS = 0x0007;
        public const uint GL_DEPTH_BUFFER_BIT = 0x0100;
        public const uint GL_COLOR_BUFFER_BIT = 0x4000;
        public const uint GL_ONE = 1;
        public const uint GL_SRC_COLOR = 0x0300;
        public const uint GL_SRC_ALPHA = 0x0302;
        public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const uint GL_LEQUAL = 0x0203;
        public const uint GL_BACK = 0x0405;
        public const uint GL_CULL_FACE = 0x0B44;
        public const uint GL_LIGHTING = 0x0B50;
        public const uint GL_COLOR_MATERIAL = 0x0B57;
        public const uint GL_DEPTH_TEST = 0x0B71;
        public const uint GL_BLEND = 0x0BE2;
        public const uint GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
        public const uint GL_TEXTURE_GEN_S = 0x0C60;
        public const uint GL_TEXTURE_GEN_T = 0x0C61;
        public const uint GL_TEXTURE_2D = 0x0DE1;
        public const uint GL_NICEST = 0x1102;
        public const uint GL_AMBIENT = 0x1200;
        public const uint GL_DIFFUSE = 0x1201;
        public const uint GL_POSITION = 0x1203;
        public const uint GL_UNSIGNED_BYTE = 0x1401;
        public const uint GL_MODELVIEW = 0x1700;
        public const uint GL_PROJECTION = 0x1701;
        public const uint GL_RGB = 0x1907;
        public const uint GL_RGBA = 0x1908;
        public const uint GL_SMOOTH = 0x1D01;
        public const uint GL_S = 0x2000;
        public const uint GL_T = 0x2001;
        public const uint GL_SPHERE_MAP = 0x2402;
        public const uint GL_TEXTURE_GEN_MODE = 0x2500;
        public const uint GL_LINEAR = 0x2601;
        public const uint GL_LINEAR_MIPMAP_NEAREST = 0x2701;
        public const uint GL_TEXTURE_MAG_FILTER = 0x2800;
        public const uint GL_TEXTURE_MIN_FILTER = 0x2801;
        public const uint GL_LIGHT1 = 0x4001;
        public const uint GL_BGR = 0x80E0;
        public const uint GL_BGRA = 0x80E1;

        [DllImport(GLLib)] public static extern void glBegin(uint mode);
        [DllImport(GLLib)] public static extern void glEnd();
        [DllImport(GLLib)] public static extern void glEnable(uint cap);
        [DllImport(GLLib)] public static extern void glDisable(uint cap);
        [DllImport(GLLib)] public static extern void glClear(uint mask);
        [DllImport(GLLib)] public static extern void glClearColor(float red, float green, float blue, float alpha);
        [DllImport(GLLib)] public static extern void glClearDepth(double depth);
        [DllImport(GLLib)] public static extern void glDepthFunc(uint func);
        [DllImport(GLLib)] public static extern void glShadeModel(uint mode);
        [DllImport(GLLib)] public static extern void glHint(uint target, uint mode);
        [DllImport(GLLib)] public static extern void glCullFace(uint mode);
        [DllImport(GLLib)] public static extern void glBlendFunc(uint sfactor, uint dfactor);
        [DllImport(GLLib)] public static extern void glLightfv(uint light, uint pname, float[] parameters);
        [DllImport(GLLib)] public static extern void glViewport(int x, int y, int width, int height);
        [DllImport(GLLib)] public static extern void glMatrixMode(uint mode);
        [DllImport(GLLib)] public static extern void glLoadIdentity();
        [DllImport(GLLib)] public static extern void glPushMatrix();
        [DllImport(GLLib)] public static extern void glPopMatrix();
        [DllImport(GLLib)] public static extern void glTranslatef(float x, float y, float z);
        [DllImport(GLLib)] public static extern void glRotatef(float angle, float x, float y, float z);
        [DllImport(GLLib)] public static extern void glScalef(float x, float y, float z);
        [DllImport(GLLib)] public static extern void glVertex3f(float x, float y, float z);
        [DllImport(GLLib)] public static extern void glNormal3f(float x, float y, float z);
        [DllImport(GLLib)] public static extern void glTexCoord2f(float s, float t);
        [DllImport(GLLib)] public static extern void glColor3ub(byte red, byte green, byte blue);
        [DllImport(GLLib)] public static extern void glColor4ub(byte red, byte green, byte blue, byte alpha);
        [DllImport(GLLib)] public static extern void glGenTextures(int n, uint[] textures);
        [DllImport(GLLib)] public static extern void glDeleteTextures(int n, uint[] textures);
        [DllImport(GLLib)] public static extern void glBindTexture(uint target, uint texture);
        // The last argument is a GLint; the constants passed to it are all positive.
        [DllImport(GLLib)] public static extern void glTexParameteri(uint target, uint pname, uint param);
        [DllImport(GLLib)] public static extern void glTexGeni(uint coord, uint pname, uint param);

        [DllImport(GLULib)] public static extern int gluBuild2DMipmaps(uint target, int internalFormat, int width, int height, uint format, uint type, IntPtr data);
        [DllImport(GLULib)] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);
        [DllImport(GLULib)] public static extern GLUquadric gluNewQuadric();
        [DllImport(GLULib)] public static extern void gluSphere(GLUquadric quad, double radius, int slices, int stacks);
    }

    public class GL : OpenGL
    {
    }

    public class GLU : OpenGL
    {
    }
}
