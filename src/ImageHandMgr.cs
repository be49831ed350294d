using UnityEngine;

public class ImageHandMgr : MonoBehaviour {
    FightMgr fightMgr;
	// Use this for initialization
	void Start () {
        // Depends on an object named exactly "MainCamera" with a FightMgr; a rename makes fightMgr
        // null and Update throws.
        fightMgr = GameObject.Find("MainCamera").GetComponent<FightMgr>();
	}
	
	// Update is called once per frame
	void Update () {
		if( fightMgr.IsWiillShowImageHand)
        {
            // Looks up the child path every frame while the hand is shown; renaming WallDwon or
            // HuaKuaiDwon breaks this.
            transform.position = fightMgr.PanelWall.transform.Find("WallDwon").Find("HuaKuaiDwon").position;
        }
	}
}
