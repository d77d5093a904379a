/*
 * An OpenGL control that sets up depth testing, back-face culling, texturing and one light, keeps
 * the projection matched to the control size, and leaves scene drawing to OnGLDraw subscribers.
 * Each frame glDraw clears colour and depth, resets the modelview matrix and then raises the
 * event, so handlers draw from an identity transform.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CsGL.OpenGL;

namespace glDiv
{
	public class glDiv : OpenGLControl
	{
        public event EventHandler OnGLDraw;

        #region member variables
        public bool light = true;
        public bool lp=false;
        public bool fp=false;
        public float xrot = 0f;
        public float yrot = 0f;
        public float zrot = 0f;
        public float xspeed, yspeed, z = -5f;
        public float[] LightAmbient = { .5f, .5f, .5f, 1f };
        public float[] LightDiffuse = { 1f, 1f, 1f, 1f };
        public float[] LightPosition = { 0, 0, +2.0f, 1.0f };
        #endregion member variables

        #region constructor
        public glDiv()
        {
            // Selectable lets the control take focus, so it can receive keyboard input.
            SetStyle(ControlStyles.Selectable, true);
        }
        #endregion constructor

        #region OpenGL initialize
		protected override void InitGLContext()
		{
            OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
			OpenGL.glShadeModel(OpenGL.GL_SMOOTH);
			OpenGL.glClearColor(0.4f, 0.4f, 0.4f, 1.0f);
			OpenGL.glClearDepth(1.0f);
			OpenGL.glEnable(OpenGL.GL_DEPTH_TEST);
			// LEQUAL lets a fragment pass when its depth equals the depth already stored, e.g.
			// when a surface is drawn again.
			OpenGL.glDepthFunc(OpenGL.GL_LEQUAL); 
			OpenGL.glHint(OpenGL.GL_PERSPECTIVE_CORRECTION_HINT, OpenGL.GL_NICEST);

            OpenGL.glEnable(OpenGL.GL_COLOR_MATERIAL);
            OpenGL.glEnable(OpenGL.GL_CULL_FACE);
            OpenGL.glCullFace(OpenGL.GL_BACK);

            // Set up the diffuse, ambient and position values of light 1.
            GL.glLightfv(OpenGL.GL_LIGHT1, OpenGL.GL_DIFFUSE, LightDiffuse);
            GL.glLightfv(OpenGL.GL_LIGHT1, OpenGL.GL_AMBIENT, LightAmbient);
            // A w of 1 makes light 1 positional, and the position is transformed by the modelview
            // matrix current at this call.
            GL.glLightfv(OpenGL.GL_LIGHT1, OpenGL.GL_POSITION, LightPosition);
            OpenGL.glEnable(OpenGL.GL_LIGHTING);
            OpenGL.glEnable(OpenGL.GL_LIGHT1);
            // Lighting is switched off again right after setup, so light 1 stays configured but
            // has no effect until GL_LIGHTING is enabled again.
            OpenGL.glDisable(OpenGL.GL_LIGHTING);
		}
        #endregion OpenGL initialize
        
        #region paint
        public override void glDraw()
        {
            OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);	// Clear The Screen And The Depth Buffer
            OpenGL.glLoadIdentity();				// Reset The View

            
            // The event is raised with null event arguments, so handlers must not rely on e.
            if (OnGLDraw != null) OnGLDraw(this,null);
        }
       #endregion paint

        #region size change
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged (e);
            
            Size viewPortSize =Size;
            // A zero height is raised to 1 so the aspect ratio below never divides by zero while
            // the control is collapsed.
            if (viewPortSize.Height == 0) viewPortSize.Height = 1;

            OpenGL.glViewport(0, 0, viewPortSize.Width, viewPortSize.Height);
            OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
            OpenGL.glLoadIdentity();
            // 45-degree vertical field of view, with the near and far clip planes at 0.2 and 50
            // units.
            GLU.gluPerspective(45.0f, (double) viewPortSize.Width / 
                (double) viewPortSize.Height, 0.2f, 50.0);

            OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
            OpenGL.glLoadIdentity();
        }
        #endregion size change
	}
}
