// Stand-in for the soft-body sprite asset's SoftSprite component (engine side, a plain Component): holds the
// texture the soft body is drawn with. Rendering is not simulated here.
using UnityEngine;

public class SoftSprite : Component
{
    public Texture2D Sprite = new Texture2D(1, 1);

    // 按 Sprite 重建网格; 这里不渲染, 没有网格要重建
    public void ForceUpdate()
    {
    }
}
