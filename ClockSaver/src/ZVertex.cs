namespace ClockSaver
{
  /// <summary>
  /// A point or direction in model space. A class, not a struct, so the meshes change its
  /// coordinates in place.
  /// </summary>
  public class ZVertex
  {
    public float x;
    public float y;
    public float z;
  }
}
