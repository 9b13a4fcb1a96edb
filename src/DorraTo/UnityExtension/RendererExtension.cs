using UnityEngine;

namespace DorraTo.UnityExtension{
  public static class RendererExtension
  {
    /// <summary>
    /// Deprecated
    /// use sharedMaterial instead
    /// </summary>
    public static Material GetMaterial(this Renderer render)
    {
      return render.sharedMaterial;
    }
  }
}
