/*
 * Sets widths at Start and again on every enable. Each direct child of this RectTransform, the
 * object itself, its parent and its grandparent become as wide as the screen measured in
 * design-height units. Only widths change; each sizeDelta.y is kept.
 */
using DG.Tweening;
using UnityEngine;

public class ScrollViewContentSet : MonoBehaviour
{
    float cellX;

	// Use this for initialization
	void Start () {
        // Screen width scaled to the design height. Example: a 1080x1920 screen with DeSigH 1280
        // gives 1080*1280/1920 = 720.
        cellX = Screen.width * SingleClass<GameInit>.Instance.DeSigH * 1f / Screen.height;

        RectTransform[] rects = GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rects.Length; i++)
        {
            // GetComponentsInChildren also returns this object and deeper descendants; only direct
            // children pass. With no direct children nothing is resized.
            if (rects[i].parent != transform) continue;
            rects[i].sizeDelta = new Vector2(cellX, rects[i].sizeDelta.y);
            RectTransform parent = rects[i].parent.GetComponent<RectTransform>();
            parent.sizeDelta = new Vector2(cellX, parent.sizeDelta.y);

            // This object needs a parent and a grandparent that carry RectTransforms for these
            // lookups. The three ancestor widths are rewritten once per child, with the same value
            // each time.
            RectTransform parentParent = parent.parent.GetComponent<RectTransform>();
            parentParent.sizeDelta = new Vector2(cellX, parentParent.sizeDelta.y);

            RectTransform parentParentParent = parentParent.parent.GetComponent<RectTransform>();
            parentParentParent.sizeDelta = new Vector2(cellX, parentParentParent.sizeDelta.y);
           
        }
    }

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so cellX still holds its default
    /// 0 then; Start sets the computed width afterwards.
    /// </summary>
    void OnEnable()
    {
        RectTransform[] rects = GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rects.Length; i++)
        {
            if (rects[i].parent != transform) continue;
            rects[i].sizeDelta = new Vector2(cellX, rects[i].sizeDelta.y);

            RectTransform parent = rects[i].parent.GetComponent<RectTransform>();
            parent.sizeDelta = new Vector2(cellX, parent.sizeDelta.y);

            RectTransform parentParent = parent.parent.GetComponent<RectTransform>();
            parentParent.sizeDelta = new Vector2(cellX, parentParent.sizeDelta.y);

            RectTransform parentParentParent = parentParent.parent.GetComponent<RectTransform>();
            parentParentParent.sizeDelta = new Vector2(cellX, parentParentParent.sizeDelta.y);

        }
    }
}
