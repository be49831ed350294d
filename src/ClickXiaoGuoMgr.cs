using UnityEngine;

public class ClickXiaoGuoMgr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Checks every 3 seconds, starting now, whether the click effect has finished.
        InvokeRepeating("DestroyTish", 0, 3f);
    }

    void DestroyTish()
    {
        // Assumes a ParticleSystem on this object. Once the effect has stopped, the whole object
        // is removed.
        if (GetComponent<ParticleSystem>().isStopped == true)
        {
            Destroy(gameObject);
        }

    }
}
