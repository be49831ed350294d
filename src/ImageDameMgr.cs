using UnityEngine;

public class ImageDameMgr : MonoBehaviour
{
    FightMgr fightMgr;
    // Start is called before the first frame update
    void Start()
    {
        fightMgr = GameObject.Find("MainCamera").GetComponent<FightMgr>();

    }

    // Update is called once per frame
    void Update()
    {

        // Hides this image once both the tap hint and the shop scroll panel are showing.
        if(fightMgr.taphere3.activeSelf == true && fightMgr.PanelShopScroll.activeSelf == true)
        {
            gameObject.SetActive(false);
        }
    }
}
