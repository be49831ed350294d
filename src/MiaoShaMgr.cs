/*
 * Removes its parent object, and this object with it, when DestroyMiaoSha runs.
 */
using UnityEngine;

public class MiaoShaMgr : MonoBehaviour
{
    public void DestroyMiaoSha()
    {
        Destroy(gameObject.transform.parent.gameObject);
    }
}
