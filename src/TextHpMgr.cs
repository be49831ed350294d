/*
 * Hides this object's parent and adds it to FightMgr's TextHpList, where the parent can be picked
 * up for reuse.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextHpMgr : MonoBehaviour
{
    FightMgr fightMgr;

    public void DestroySelf()
    {
        fightMgr = GameObject.Find("MainCamera").GetComponent<FightMgr>();
        fightMgr.TextHpList.Add(this.gameObject.transform.parent.gameObject);
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
