/*
 * Loads a triangle mesh from an OBJ text entry inside a zip archive, keeps it as separate vertex,
 * normal and texture-coordinate lists that triangles index into, and draws it with OpenGL. LoadOBJ
 * fills the lists, and CalcBBox and CalcRadius then derive the box, the centroid pivot and the
 * bounding radius that Render's overlays and SetScale use. Render applies the mesh's position,
 * rotation and scale, then runs one or two texture passes chosen by DrawMode. ToFile writes a mesh
 * as a flat binary record, and ZMeshCollection moves the placement and draw settings of many
 * meshes to and from a "Meshes" DataTable.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;
using System.IO;
using CsGL.OpenGL;
using System.Drawing;
using System.Globalization;

namespace ClockSaver
{
	public class ZMesh
	{
		private ZVCollection pVertices;
		private ZVCollection pNormals;
		private PtCollection pTexCoords;
		/// <summary>
		/// ZTriangle entries holding 0-based indices into pVertices, pNormals and pTexCoords, one
		/// index per corner for each list.
		/// </summary>
		private ArrayList pTriangles;
		/// <summary>
		/// OpenGL texture name bound by pRenderMesh; 0 means the mesh is drawn without its own
		/// texture.
		/// </summary>
		protected uint pTexture;
		protected short	pID;
		protected Image pBmp;

		public static TextBox txDbg;

		protected ZVertex[] pBounds;
		protected ZVertex pPivot;
		protected float pScale = 1f;		
		protected float pRadius;
		protected bool pSwiBBox;
		protected bool pSwiBSphere;

		protected ZVertex pPos;
		protected ZVertex pRot;
		/// <summary>
		/// GLU quadric made once here and reused by Render to draw the bounding sphere.
		/// </summary>
		protected GLUquadric pQuad;
		/// <summary>
		/// 0 draws the own texture then an additive sphere-map pass, 1 draws the sphere-map pass
		/// then the own texture blended over it, 2 draws only the sphere-map pass; any other value
		/// draws no mesh.
		/// </summary>
		public int DrawMode = 0;
		protected string pFileName;

        public ZMesh()
        {
            pVertices = new ZVCollection();
            pNormals = new ZVCollection();
            pTexCoords = new PtCollection();
            pTriangles = new ArrayList();
            pBounds = new ZVertex[2];
            pPivot = new ZVertex();
            pPos = new ZVertex();
            pRot = new ZVertex();
            pQuad = GLU.gluNewQuadric();
            pSwiBBox = false;
            pSwiBSphere = false;
        }

		/// <summary>
		/// Header is six floats for position and rotation, then triangle count, texture and ID as
		/// shorts (30 bytes). Each triangle then follows as three corners of eight floats
		/// (position, normal, texture coordinate), 96 bytes per triangle, with no sharing of
		/// indexed data.
		/// </summary>
		public void ToFile(BinaryWriter w)
		{
			w.Write(pPos.x);
			w.Write(pPos.y);
			w.Write(pPos.z);
			w.Write(pRot.x);
			w.Write(pRot.y);
			w.Write(pRot.z);
			// Narrowed to short, so a count above 32767 is not written as its true value; the same
			// holds for the texture name.
			w.Write((short)pTriangles.Count);
			w.Write((short)pTexture);
			w.Write(pID);

			foreach (ZTriangle t in pTriangles)
			{
				w.Write(pVertices[t.v1].x);
				w.Write(pVertices[t.v1].y);
				w.Write(pVertices[t.v1].z);
				w.Write(pNormals[t.n1].x);
				w.Write(pNormals[t.n1].y);
				w.Write(pNormals[t.n1].z);
				w.Write(pTexCoords[t.t1].X);
				w.Write(pTexCoords[t.t1].Y);
				w.Write(pVertices[t.v2].x);
				w.Write(pVertices[t.v2].y);
				w.Write(pVertices[t.v2].z);
				w.Write(pNormals[t.n2].x);
				w.Write(pNormals[t.n2].y);
				w.Write(pNormals[t.n2].z);
				w.Write(pTexCoords[t.t2].X);
				w.Write(pTexCoords[t.t2].Y);
				w.Write(pVertices[t.v3].x);
				w.Write(pVertices[t.v3].y);
				w.Write(pVertices[t.v3].z);
				w.Write(pNormals[t.n3].x);
				w.Write(pNormals[t.n3].y);
				w.Write(pNormals[t.n3].z);
				w.Write(pTexCoords[t.t3].X);
				w.Write(pTexCoords[t.t3].Y);
			}
		}
		#region Props
		public string FileName
		{
			get{return pFileName;}
		}

		public Image TextureImg
		{
			get { return pBmp; }
		}

		public uint Texture
		{
			get { return pTexture; }
			set { pTexture = value; }
		}
		
		/// <summary>
		/// ZVertex is a reference type (its fields are changed inside foreach loops), so the getter
		/// returns the mesh's own object and setting fields on it moves the mesh, as
		/// ZMeshCollection.Load does.
		/// </summary>
		public ZVertex Pos
		{
			set	{ pPos = value;	}  
			get	{ return pPos; }
		}
		
		public float Scale
		{
			set	{ pScale = value; }
			get	{ return pScale; }
		}
		
		public ZVertex Rot
		{
			set	{ pRot = value; }
			get	{ return pRot; }
		}
		
		public ZVertex[] Bounds		
		{
			set	{ pBounds = value; }
			get	{ return pBounds; }
		}
		
		public float Radius		
		{
			set { pRadius = value; }
			get	{ return pRadius; }
		}
			
		public ZVertex Pivot			
		{
			set { pPivot = value; }
			get { return pPivot; }
		}
		
		public bool DrawBoundingBox
		{
			get { return pSwiBBox; }
			set { pSwiBBox = value; }			
		}
		
		public bool DrawBoundingSphere
		{
			get	{ return pSwiBSphere; }
			set	{ pSwiBSphere = value; }
		}
			
		public short ID
		{
			set	{ pID = value; }
			get	{ return pID; }
		}
		#endregion

		/// <summary>
		/// Writes into the two ZVertex objects already held in pBounds rather than creating them:
		/// index 0 gets the per-axis minimum, index 1 the maximum.
		/// </summary>
		public void CalcBBox()
		{
			// Seeds of plus and minus 9000 mean only coordinates inside that range are tracked;
			// with no vertices the box stays inverted, min 9000 and max -9000.
			pBounds[0].x = 9000f;
			pBounds[0].y = 9000f;
			pBounds[0].z = 9000f;
			pBounds[1].x = -9000f;
			pBounds[1].y = -9000f;
			pBounds[1].z = -9000f;			

			foreach ( ZVertex v in pVertices )
			{
				if ( v.x < pBounds[0].x )
					pBounds[0].x = v.x;
				if ( v.y < pBounds[0].y )
					pBounds[0].y = v.y;
				if ( v.z < pBounds[0].z )
					pBounds[0].z = v.z;
				if ( v.x > pBounds[1].x )
					pBounds[1].x = v.x;
				if ( v.y > pBounds[1].y )
					pBounds[1].y = v.y;
				if ( v.z > pBounds[1].z )
					pBounds[1].z = v.z;
			}
		}	

		/// <summary>
		/// Only normals are negated, which reverses the side that lighting treats as facing out.
		/// </summary>
		public void InvNrml()
		{
			foreach ( ZVertex v in pNormals )
			{
				v.x = -v.x;
				v.y = -v.y;
				v.z = -v.z;
			}
		}

		

		/// <summary>
		/// The axis mirrors and swaps below change positions only; normals stay as loaded, so
		/// InvNrml is a separate step when lighting must follow.
		/// </summary>
		public void InvZ()
		{
			foreach ( ZVertex v in pVertices )
			{
				v.z = -v.z;
			}
		}

		public void InvX()
		{
			foreach ( ZVertex v in pVertices )
			{
				v.x = -v.x;
			}
		}

		public void InvY()
		{
			foreach ( ZVertex v in pVertices )
			{
				v.y = -v.y;
			}
		}

		public void InvXZ()
		{
			float t;
			foreach ( ZVertex v in pVertices )
			{
				t = v.x;
				v.x = v.z;
				v.z = t;
			}
		}

		public void InvXY()
		{
			float t;
			foreach ( ZVertex v in pVertices )
			{
				t = v.x;
				v.x = v.y;
				v.y = t;
			}
		}

		public void InvYZ()
		{
			float t;
			foreach ( ZVertex v in pVertices )
			{
				t = v.y;
				v.y = v.z;
				v.z = t;
			}
		}

		/// <summary>
		/// Scales vertex positions about the origin so the bounding radius becomes parScale: with
		/// radius 4 and parScale 2 the factor is 0.5. pRadius and pPivot keep their pre-scale
		/// values until CalcRadius runs again.
		/// </summary>
		public void SetScale(float parScale)
		{
			CalcRadius();
			float scale = parScale / pRadius;
			foreach (ZVertex v in pVertices)
			{
				v.x *= scale;
				v.y *= scale;
				v.z *= scale;
			}
		}

		/// <summary>
		/// Pivot is the mean of all vertex positions; radius is the greatest distance from it.
		/// Vertices (0,0,0) and (2,0,0) give pivot (1,0,0) and radius 1.
		/// </summary>
		public void CalcRadius()
		{
			pPivot.x = 0;
			pPivot.y = 0;
			pPivot.z = 0;

			float rt = 0;
			float r = 0;

			//Get Pivot
			foreach ( ZVertex v in pVertices )
			{
				pPivot.x += v.x;
				pPivot.y += v.y;
				pPivot.z += v.z;
			}
			// With an empty vertex list this is 0 divided by 0, leaving the pivot as NaN.
			pPivot.x /= pVertices.Count;
			pPivot.y /= pVertices.Count;
			pPivot.z /= pVertices.Count;

			//Get radius
			foreach ( ZVertex v in pVertices )
			{
				// Squared distances are compared so only the largest needs one square root at the
				// end.
				rt = Utility.Dist_sq(pPivot, v);
				if (rt > r)
					r = rt;
			}

			pRadius = (float) System.Math.Sqrt(r);
		}

		public bool LoadOBJ(string parFileName, string parZipName)
		{
			//lee un archivo de objeto de texto (*.obj) a Uno de estos objetos
			StreamReader sr;
			ZVertex vertex;
			ZTriangle triangle;
			PointF texCoord;

			int i = 0;
			string line;			
			ZipFile pzf = null;
			ZipEntry ze;
            // Numbers are parsed with English (US) rules, so a period is the decimal separator
            // whatever the machine's culture.
            CultureInfo us = new CultureInfo("En-us");
			try
			{
				pzf = new ZipFile(parZipName);
            		
				ze = pzf.GetEntry(parFileName);
				sr = new StreamReader( pzf.GetInputStream(ze) );

				//Salta el primer renglon que solo es informatico
				line = sr.ReadLine();
			}
			catch
			{
				// Any failure opening the archive, finding the entry or reading the first line
				// returns false with no mesh data added.
				if (pzf != null) pzf.Close();
				return false; 
			}
			while ((line = sr.ReadLine()) != null)			
			{
				// Collapsing runs of spaces lets each field be found with one IndexOf(' ').
				line = line.Replace("   ", " ");
				line = line.Replace("  ", " ");

				if (line.Trim() != "")
				{
					switch ( line.Substring(0,2) )
					{
						case "v ":
							vertex = new ZVertex();
							// Coordinates are cut at each space; the substring keeps its trailing
							// space, which float.Parse accepts as trailing white space. "1.5 2 3"
							// gives x 1.5, y 2, z 3.
							line = line.Substring(2);							
							i = line.IndexOf(' ');
							vertex.x = float.Parse( line.Substring(0, i+1), us);
							line = line.Substring(i+1);
							i = line.IndexOf(' ');
							vertex.y = float.Parse( line.Substring(0, i+1), us);
							line = line.Substring(i+1);
							vertex.z = float.Parse( line, us);							
							pVertices.Add(vertex);						
						break;

						case "vn":
							vertex = new ZVertex();
							// Skips "vn " (three characters) instead of the two used for "v ".
							line = line.Substring(3);
							i = line.IndexOf(' ');
							vertex.x = float.Parse( line.Substring(0, i+1), us);
							line = line.Substring(i+1);
							i = line.IndexOf(' ');
							vertex.y = float.Parse( line.Substring(0, i+1), us);
							line = line.Substring(i+1);
							vertex.z = float.Parse( line, us);					
							pNormals.Add(vertex);						
						break;

						case "vt":
							texCoord = new PointF(0f, 0f);
							line = line.Substring(3);
							i = line.IndexOf(' ');
							texCoord.X = float.Parse( line.Substring(0, i+1), us);
							line = line.Substring(i+1);							
							texCoord.Y = float.Parse( line, us);							
							pTexCoords.Add(texCoord);
						break;

						// Expects exactly three corners written as vertex/texcoord/normal, e.g. "f
						// 1/2/3 4/5/6 7/8/9" gives v1 0, t1 1, n1 2, and so on; OBJ indices are
						// 1-based, hence the minus one.
						case "f ":
							triangle = new ZTriangle();
							line = line.Substring(2);
							i = line.IndexOf('/');
							triangle.v1 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							i = line.IndexOf('/');
							triangle.t1 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							i = line.IndexOf(' ');
							triangle.n1 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							
							i = line.IndexOf('/');
							triangle.v2 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							i = line.IndexOf('/');
							triangle.t2 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							i = line.IndexOf(' ');
							triangle.n2 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							
							i = line.IndexOf('/');
							triangle.v3 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							i = line.IndexOf('/');
							triangle.t3 = int.Parse( line.Substring(0, i), us) - 1;
							line = line.Substring(i+1);
							// The last field runs to the end of the line, so no space is searched
							// for here.
							triangle.n3 = int.Parse( line, us) - 1;
							
							pTriangles.Add(triangle);
						break;
					}
				}
			}

			sr.Close();
			// FileName is set only after a full load, and it is what ZMeshCollection.Save writes
			// back.
			pFileName = parFileName;
			pzf.Close();
			return true;
		}

		/// <summary>
		/// The overlay flags come in as parameters; the DrawBoundingBox and DrawBoundingSphere
		/// properties are not read here.
		/// </summary>
		public void Render(bool parSwiBBox, bool parSwiBSphere)
		{
			GL.glPushMatrix();
			GL.glTranslatef(pPos.x, pPos.y, pPos.z);

			// Rotations are applied about Y, then X, then Z, all in degrees and after the
			// translation, so the mesh turns about its own origin.
			GL.glRotatef(pRot.y, 0.0f, 1.0f, 0.0f);
			GL.glRotatef(pRot.x, 1.0f, 0.0f, 0.0f);
			GL.glRotatef(pRot.z, 0.0f, 0.0f, 1.0f);						

			if (pScale != 1.0f)
				GL.glScalef(pScale, pScale, pScale);						

			switch (DrawMode)
			{
				case 0: //Texture
					pRenderMesh();
					pRenderMeshFx();
					break;
				case 1: //EMBoss
					pRenderMeshFx();
					pRenderMesh();
					break;
				case 2: //Chrome
					pRenderMeshFx();
					break;
			}
			
			//Dibujo de cajas
			if (parSwiBBox)
			{
				GL.glDisable(GL.GL_TEXTURE_2D);
				GL.glEnable(GL.GL_BLEND);
				GL.glBlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);							
				GL.glColor4ub(255, 0, 0, 128);

				{
					GL.glBegin(GL.GL_QUADS );                               // draw the cube using quads
						GL.glNormal3f(0,  0,  1); //1
						GL.glVertex3f(pBounds[0].x, pBounds[0].y, pBounds[1].z); // top left
						GL.glVertex3f(pBounds[1].x, pBounds[0].y, pBounds[1].z); // top right
						GL.glVertex3f(pBounds[1].x, pBounds[1].y, pBounds[1].z); // bottom right
						GL.glVertex3f(pBounds[0].x, pBounds[1].y, pBounds[1].z); // bottom left

						GL.glNormal3f(0,  0, -1);  //2
						GL.glVertex3f(pBounds[0].x, pBounds[0].y, pBounds[0].z); // top front
						GL.glVertex3f(pBounds[0].x, pBounds[1].y, pBounds[0].z); // bottom front
						GL.glVertex3f(pBounds[1].x, pBounds[1].y, pBounds[0].z); // bottom back
						GL.glVertex3f(pBounds[1].x, pBounds[0].y, pBounds[0].z); // top back
        
						GL.glNormal3f(0,  1,  0); //3
						GL.glVertex3f(pBounds[0].x, pBounds[1].y, pBounds[0].z); // top left
						GL.glVertex3f(pBounds[0].x, pBounds[1].y, pBounds[1].z); // bottom left
						GL.glVertex3f(pBounds[1].x, pBounds[1].y, pBounds[1].z); // bottom right
						GL.glVertex3f(pBounds[1].x, pBounds[1].y, pBounds[0].z); // top right

						GL.glNormal3f(0, -1,  0); //4
						GL.glVertex3f(pBounds[0].x, pBounds[0].y, pBounds[0].z); // top front
						GL.glVertex3f(pBounds[1].x, pBounds[0].y, pBounds[0].z); // top back
						GL.glVertex3f(pBounds[1].x, pBounds[0].y, pBounds[1].z); // bottom back
						GL.glVertex3f(pBounds[0].x, pBounds[0].y, pBounds[1].z); // bottom front

						GL.glNormal3f(1,  0,  0); //5
						GL.glVertex3f(pBounds[1].x, pBounds[0].y, pBounds[0].z); // top right
						GL.glVertex3f(pBounds[1].x, pBounds[1].y, pBounds[0].z); // top left				
						GL.glVertex3f(pBounds[1].x, pBounds[1].y, pBounds[1].z); // bottom left
						GL.glVertex3f(pBounds[1].x, pBounds[0].y, pBounds[1].z); // bottom right

						GL.glNormal3f(-1,  0,  0); //6
						GL.glVertex3f(pBounds[0].x, pBounds[0].y, pBounds[0].z); // top right
						GL.glVertex3f(pBounds[0].x, pBounds[0].y, pBounds[1].z); // top left
						GL.glVertex3f(pBounds[0].x, pBounds[1].y, pBounds[1].z); // bottom left
						GL.glVertex3f(pBounds[0].x, pBounds[1].y, pBounds[0].z); // bottom right
					GL.glEnd();
				}				
			}

			if (parSwiBSphere)
			{
				GL.glDisable(GL.GL_TEXTURE_2D);
				GL.glEnable(GL.GL_BLEND);
				GL.glBlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);							
				GL.glColor4ub(0, 255, 255, 128);

				// This translate adds to the pushed matrix, and glPopMatrix below removes it with
				// the rest.
				GL.glTranslatef(pPivot.x, pPivot.y, pPivot.z);
				GLU.gluSphere(pQuad, pRadius, 32, 32);
			}
			GL.glPopMatrix();
		}		

		/// <summary>
		/// Blending is turned on only for DrawMode 1, so the texture is blended with alpha over the
		/// sphere-map pass drawn first; in mode 0 it is drawn opaque.
		/// </summary>
		protected void pRenderMesh()
		{			
			if (pTexture != 0)
			{
				GL.glEnable(GL.GL_TEXTURE_2D);
				GL.glBindTexture(GL.GL_TEXTURE_2D, pTexture );
				if (DrawMode != 0)
				{
					GL.glEnable(GL.GL_BLEND);
					GL.glBlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA);				
				}
			}
			else
				GL.glDisable(GL.GL_TEXTURE_2D);

			pRenderMeshBase();
			// Blend is switched off afterwards so the next pass starts from a known state.
			GL.glDisable(GL.GL_BLEND);			
		}

		protected void pRenderMeshFx()
		{
			// The pass is skipped entirely when no shared effect texture is loaded, so mode 2 then
			// draws nothing.
			if (Utility.TextureFx != null && Utility.TextureFx.OpenGLID != 0)
			{
				GL.glEnable(GL.GL_TEXTURE_2D);
				GL.glBindTexture(GL.GL_TEXTURE_2D, Utility.TextureFx.OpenGLID);
				GL.glEnable(GL.GL_TEXTURE_GEN_S);
				GL.glEnable(GL.GL_TEXTURE_GEN_T);
				// Sphere-map generation replaces the S and T coordinates sent by pRenderMeshBase,
				// giving a reflection look that does not depend on the mesh's own texture
				// coordinates.
				GL.glTexGeni(GL.GL_S, GL.GL_TEXTURE_GEN_MODE, GL.GL_SPHERE_MAP);
				GL.glTexGeni(GL.GL_T, GL.GL_TEXTURE_GEN_MODE, GL.GL_SPHERE_MAP);

				if (DrawMode != 1)
				{
					GL.glEnable(GL.GL_BLEND);
					if (DrawMode == 0)
					{
						// Mode 0 adds the effect texture over the already drawn mesh, weighted by
						// its own colour.
						GL.glBlendFunc(GL.GL_SRC_COLOR, GL.GL_ONE );		
					}
					else
					{
						// Mode 2 draws the effect at alpha 100 of 255 over what is behind it.
						GL.glBlendFunc(GL.GL_SRC_ALPHA, GL.GL_ONE_MINUS_SRC_ALPHA );
						GL.glColor4ub(255, 255, 255, 100);
					}
				}
				
				pRenderMeshBase();

				if (DrawMode == 2)
					GL.glColor4ub(255, 255, 255, 100);

				GL.glDisable(GL.GL_BLEND);
				GL.glDisable(GL.GL_TEXTURE_GEN_S);
				GL.glDisable(GL.GL_TEXTURE_GEN_T);
			}
		}

		/// <summary>
		/// Each corner sends texture coordinate and normal before the vertex, because glVertex3f
		/// takes the current values of both; this order must be kept.
		/// </summary>
		protected void pRenderMeshBase()
		{
			GL.glBegin(GL.GL_TRIANGLES);
			{
				foreach ( ZTriangle tri in pTriangles  )
				{
					{						
						GL.glTexCoord2f(pTexCoords[tri.t1].X, pTexCoords[tri.t1].Y);
						GL.glNormal3f(pNormals[tri.n1].x, pNormals[tri.n1].y, pNormals[tri.n1].z);
						GL.glVertex3f(pVertices[tri.v1].x, pVertices[tri.v1].y, pVertices[tri.v1].z);
					}
					
					{						
						GL.glTexCoord2f(pTexCoords[tri.t2].X, pTexCoords[tri.t2].Y);
						GL.glNormal3f(pNormals[tri.n2].x, pNormals[tri.n2].y, pNormals[tri.n2].z);
						GL.glVertex3f(pVertices[tri.v2].x, pVertices[tri.v2].y, pVertices[tri.v2].z);
					}
					
					{						
						GL.glTexCoord2f(pTexCoords[tri.t3].X, pTexCoords[tri.t3].Y);
						GL.glNormal3f(pNormals[tri.n3].x, pNormals[tri.n3].y, pNormals[tri.n3].z);
						GL.glVertex3f(pVertices[tri.v3].x, pVertices[tri.v3].y, pVertices[tri.v3].z);
					}
				}
			}
			GL.glEnd();
		}
	}
	

	/// <summary>
	/// ArrayList of meshes whose indexer casts back to ZMesh.
	/// </summary>
	public class ZMeshCollection: ArrayList 
	{
		public new ZMesh this[int index]
		{
			set { base[index] = value; }
			get  {  return (ZMesh)base[index];  }
		}

		#region Load/Save
		/// <summary>
		/// Each row rebuilds a mesh from its OBJ entry in the zip and copies placement and draw
		/// settings onto it. The casts need Single columns for positions, rotations and scale and
		/// Int32 columns for Texture, Texturing and ID, which are the types Save creates.
		/// </summary>
		public void Load(DataSet parDS, string parZipName)
		{		
			ZMesh mesh;
			foreach (DataRow dr in parDS.Tables["Meshes"].Rows)
			{
				mesh = new ZMesh();
				mesh.LoadOBJ(dr["filename"].ToString(), parZipName);	
				
				mesh.Pos.x = (float)dr["PosX"];
				mesh.Pos.y = (float)dr["PosY"];
				mesh.Pos.z = (float)dr["PosZ"];
				
				mesh.Rot.x = (float)dr["RotX"];
				mesh.Rot.y = (float)dr["RotY"];
				mesh.Rot.z = (float)dr["RotZ"];

				mesh.Scale = (float)dr["scale"];
				mesh.Texture = (uint)(int)dr["Texture"];
				mesh.DrawMode = (int)dr["Texturing"];
				mesh.ID = (short)(int)dr["ID"];
				Add(mesh);
			}
		}

		/// <summary>
		/// Adds a new "Meshes" table to parDS, with one row per mesh in list order, in the column
		/// layout that Load reads.
		/// </summary>
		public void Save(DataSet parDS)
		{
			DataTable dt;
			dt = new DataTable( "Meshes");
			dt.Columns.Add("filename", typeof(System.String) );
			dt.Columns.Add("PosX", typeof(System.Single) );
			dt.Columns.Add("PosY", typeof(System.Single) );
			dt.Columns.Add("PosZ", typeof(System.Single) );
			dt.Columns.Add("RotX", typeof(System.Single) );
			dt.Columns.Add("RotY", typeof(System.Single) );
			dt.Columns.Add("RotZ", typeof(System.Single) );
			dt.Columns.Add("scale", typeof(System.Single) );
			dt.Columns.Add("Texture", typeof(System.Int32) );
			dt.Columns.Add("Texturing", typeof(System.Int32) );
			dt.Columns.Add("ID", typeof(System.Int32) );
			
			parDS.Tables.Add(dt);

			DataRow dr;
			foreach (ZMesh mesh in this)
			{
				dr = dt.NewRow();				
				dr["FileName"] = mesh.FileName;
				dr["PosX"] = mesh.Pos.x;
				dr["PosY"] = mesh.Pos.y;
				dr["PosZ"] = mesh.Pos.z;
				dr["RotX"] = mesh.Rot.x;
				dr["RotY"] = mesh.Rot.y;
				dr["RotZ"] = mesh.Rot.z;
				dr["scale"] = mesh.Scale;
				dr["Texture"] = mesh.Texture;
				dr["Texturing"] = mesh.DrawMode;
				dr["ID"] = mesh.ID;
				dt.Rows.Add(dr);
			}
		}
		#endregion
	}
}
