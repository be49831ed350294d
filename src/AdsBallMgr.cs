/*
 * Drives a physics ball: refreshes its SoftSprite every frame, restores unit scale when disabled,
 * and, on hitting an object whose name contains Wall or HuaKuai, pushes it toward the world
 * origin.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class AdsBallMgr : MonoBehaviour {

    private void OnDisable()
    {
        transform.localScale = new Vector2(1f, 1f);
    }

    private void Update()
    {
        gameObject.GetComponent<SoftSprite>().ForceUpdate();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // With no contact points there is no point to push away from, so the hit is ignored.
        if (collision.contacts.Length == 0) return;
        ContactPoint2D contactPoint2D = collision.contacts[0];

        string objName = collision.gameObject.name;
        if (!objName.Contains("Wall") && !objName.Contains("HuaKuai")) return;
        gameObject.GetComponent<Rigidbody2D>().AddForce(-contactPoint2D.point.normalized * 200f);
    }
}
