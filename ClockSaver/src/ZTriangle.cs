namespace ClockSaver
{
  /// <summary>
  /// Struct for a triangle
  /// </summary>
  public struct ZTriangle
  {
    /// <summary>
    /// Indices into the mesh's vertex, texture-coordinate and normal arrays, one of each per
    /// corner.
    /// </summary>
    public int v1;
    public int v2;
    public int v3;
    public int t1;
    public int t2;
    public int t3;
    public int n1;
    public int n2;
    public int n3;
  }
}
