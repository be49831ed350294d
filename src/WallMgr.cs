/*
 * Sets dir from the GameObject's exact name at Start: WallUp 0, WallDwon 1, WallLeftLeft 2,
 * WallLeftRight 3; any other name keeps 0.
 */
using DG.Tweening;
using UnityEngine;

public class WallMgr : MonoBehaviour {

    //0上，1下，2左，3右
    int dir;
    // Use this for initialization
    void Start () {
        if (gameObject.name == "WallUp")
        {
            dir = 0;
        }
        if (gameObject.name == "WallDwon")
        {
            dir = 1;
        }
        if (gameObject.name == "WallLeftLeft")
        {
            dir = 2;
        }
        if (gameObject.name == "WallLeftRight")
        {
            dir = 3;
        }
	}
}
