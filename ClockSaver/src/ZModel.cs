/*
 * Holds a model's meshes, its textures keyed by file name, a min/max bounding box and script
 * slots. It can write them to a binary LMD file or copy them into and out of DataSet tables. Save
 * and Load rewrite each mesh row's Texture column between OpenGL IDs and zero-based positions in
 * the Textures table, so a row's position in that table is how a mesh finds its texture again.
 * Load rewrites these IDs before Meshes.Load reads the rows. CalcBBox folds each mesh's own box
 * into Bounds.
 */
using System;
using System.Collections.Generic;
using garlevan;
using System.Collections;

using System.IO;
using System.Data;

namespace ClockSaver
{
  /// <summary>
  /// Class containing a model's Meshes.
  /// </summary>
  public class ZModel
  {
    /// <summary>
    /// The Meshes used by this model.
    /// </summary>
    public ZMeshCollection Meshes;
    /// <summary>
    /// Keyed by file name; AddTexture reuses an existing key and Load adds one entry per texture
    /// row.
    /// </summary>
    public Hashtable Textures;
    /// <summary>
    /// Index 0 holds the minimum corner and index 1 the maximum, both filled by CalcBBox.
    /// </summary>
    public ZVertex[] Bounds;
    public string[] Scripts;

    /// <summary>
    /// Constructor
    /// </summary>
    public ZModel()
    {
      Meshes = new ZMeshCollection();
      Textures = new Hashtable();
      Bounds = new ZVertex[2];
      Scripts = new string[5];
    }
    /// <summary>
    /// Writes the three-character tag, then the texture and mesh counts as one byte each, then
    /// every texture and every mesh through their own ToFile. Closing the writer at the end also
    /// closes the file stream.
    /// </summary>
    public void ExportLMD(string parFileName)
    {
      FileStream fileStream = File.Create(parFileName);
      BinaryWriter binaryWriter = new BinaryWriter(fileStream);
      // 3:		ID "LMD"
      char[] ChrArray = { 'L', 'M', 'D' };
      binaryWriter.Write(ChrArray, 0, 3);

      // 1:		No. of textures
      byte Val1 = (byte)this.Textures.Count;
      binaryWriter.Write(Val1);

      // 1:		No. of meshes
      Val1 = (byte)this.Meshes.Count;
      binaryWriter.Write(Val1);

      ZTexture[] textures = new ZTexture[Textures.Count];
      Textures.Values.CopyTo(textures, 0);
      for (int i = 0; i < Textures.Count; ++i)
      {
        textures[i].ToFile(binaryWriter);
      }

      foreach (ZMesh mesh in this.Meshes)
      {
        mesh.ToFile(binaryWriter);
      }
      binaryWriter.Close();
    }

    /// <summary>
    /// Meshes.Save runs first because the loop below reads its Meshes table and expects an int
    /// Texture column. Each texture becomes one row, and mesh rows holding its OpenGL ID are
    /// changed to that row's index. Example: textures with IDs 7 then 3 become rows 0 and 1, so a
    /// mesh row holding 3 becomes 1.
    /// </summary>
    public void Save(DataSet parDS)
    {
      // Save Meshes
      Meshes.Save(parDS);

      // Save Textures
      DataTable dataTable = new DataTable("Textures");
      dataTable.Columns.Add("FileName", typeof(string));
      dataTable.Columns.Add("Alpha", typeof(bool));
      parDS.Tables.Add(dataTable);

      object[] Entries = new object[Textures.Count];
      Textures.CopyTo(Entries, 0);
      int newTexNum = 0;
      List<DataRow> setRows = new List<DataRow>();
      foreach (System.Collections.DictionaryEntry Entry in Entries)
      {
        ZTexture texture = (ZTexture)Entry.Value;
        DataRow dataRow = dataTable.NewRow();
        dataRow["FileName"] = texture.FileName;
        dataRow["Alpha"] = texture.Alpha;
        dataTable.Rows.Add(dataRow);
        foreach (DataRow row in parDS.Tables["Meshes"].Rows)
        {
          int r = (int)row["Texture"];
          // A row that already holds an index is skipped, so a later texture whose OpenGL ID
          // equals that index does not match it.
          if (r == (int)texture.OpenGLID && !setRows.Contains(row))
          {
            row["Texture"] = newTexNum;
            setRows.Add(row);
          }
        }
        newTexNum += 1;
      }
    }

    /// <summary>
    /// Both null and DBNull count as missing; Load uses this to see whether a mesh row is already
    /// marked.
    /// </summary>
    protected bool pHasValue(object val)
    {
      if (val == null) { return false; }
      if (val == DBNull.Value) { return false; }
      return true;
    }

    /// <summary>
    /// Reverses Save: texture row n is loaded from parZipName, and every unmarked mesh row whose
    /// Texture equals n is given that texture's OpenGL ID and marked in the added "set" column.
    /// Marking stops a later index from matching an ID already written. Example: if row 0's texture
    /// gets ID 1, the rewritten row is not matched again by index 1.
    /// </summary>
    public void Load(DataSet parDS, string parZipName)
    {
      int count = 0;
      parDS.Tables["Meshes"].Columns.Add("set", typeof(bool)).DefaultValue = false;

      // Load Textures
      foreach (DataRow textRow in parDS.Tables["Textures"].Rows)
      {
        ZTexture texture = new ZTexture(textRow["FileName"].ToString(), parZipName, (bool)textRow["Alpha"]);
        foreach (DataRow meshRow in parDS.Tables["Meshes"].Rows)
        {
          int r = (int)meshRow["Texture"];
          if (r == count && pHasValue(meshRow["set"])==false)
          {
            meshRow["Texture"] = texture.OpenGLID;
            meshRow["set"] = true;
          }
        }
        // Two texture rows with the same FileName make Hashtable.Add throw an ArgumentException.
        Textures.Add(texture.FileName, texture);
        count += 1;
      }

      // Load Meshes
      Meshes.Load(parDS, parZipName);
    }
    /// <summary>
    /// Add a texture to the model
    /// </summary>
    /// <param name="parFileName">The file to load the texture from</param>
    /// <returns>The texture</returns>
    public ZTexture AddTexture(string parFileName, string parZipName, bool parAlpha)
    {
      ZTexture myZTextureobj;
      // An existing file name returns the stored texture unchanged, so parZipName and parAlpha are
      // ignored.
      if (!Textures.ContainsKey(parFileName))
      {
        myZTextureobj = new ZTexture(parFileName, parZipName, parAlpha);
        Textures.Add(parFileName, myZTextureobj);
        myZTextureobj.Alpha = parAlpha;
      }
      else
        myZTextureobj = (ZTexture)Textures[parFileName];
      return myZTextureobj;
    }

    /// <summary>
    /// Meshes using the removed texture's OpenGL ID fall back to texture 0 before the ID is
    /// unloaded.
    /// </summary>
    public void RemoveTexture(string parFileName)
    {
      ZTexture myZTextureobj = (ZTexture)Textures[parFileName];
      Textures.Remove(parFileName);
      foreach (ZMesh myZMeshobj in Meshes)
      {
        if (myZMeshobj.Texture == myZTextureobj.OpenGLID) myZMeshobj.Texture = 0;
      }
      Utility.UnloadTexture(myZTextureobj.OpenGLID);
    }
    /// <summary>
    /// Calculate the bounding box of the model.
    /// </summary>
    public void CalcBBox()
    {
      // The min corner starts at 999 and the max at -999, so any mesh box inside that range
      // replaces them. With no meshes, Bounds stays at these inverted values.
      Bounds[0].x = 999.0f;
      Bounds[0].y = 999.0f;
      Bounds[0].z = 999.0f;
      Bounds[1].x = -999.0f;
      Bounds[1].y = -999.0f;
      Bounds[1].z = -999.0f;
      foreach (ZMesh m in Meshes)
      {
        // Each mesh recomputes its own box before it is merged, so Bounds reflects current vertex
        // data.
        m.CalcBBox();
        if (m.Bounds[0].x < Bounds[0].x) { Bounds[0].x = m.Bounds[0].x; }
        if (m.Bounds[0].y < Bounds[0].y) { Bounds[0].y = m.Bounds[0].y; }
        if (m.Bounds[0].z < Bounds[0].z) { Bounds[0].z = m.Bounds[0].z; }
        if (m.Bounds[1].x > Bounds[1].x) { Bounds[1].x = m.Bounds[1].x; }
        if (m.Bounds[1].y > Bounds[1].y) { Bounds[1].y = m.Bounds[1].y; }
        if (m.Bounds[1].z > Bounds[1].z) { Bounds[1].z = m.Bounds[1].z; }
      }
    }

    public void CalcBSphere()
    {
    }

    /// <summary>
    /// Render the model to the viewport.
    /// </summary>
    public void Render()
    {
      foreach (ZMesh m in Meshes)
      {
        m.Render(false, false);
      }
    }

    protected void pInitLua()
    {
    }
    public int lua_get_nummeshes()
    {
      return Meshes.Count;
    }
    public int lua_mesh_spawn(int parSrcIndex)
    {
      return 0;
    }
    public void lua_mesh_setpos(int parIndex, float x, float y, float z)
    {
      Meshes[parIndex].Pos.x = x;
      Meshes[parIndex].Pos.y = y;
      Meshes[parIndex].Pos.z = z;
    }
  }
}
