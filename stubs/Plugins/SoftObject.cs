// Stand-in for the soft-body asset's SoftObject component (engine side, a plain Component): the soft body and
// its joint list. Physics is not simulated here, so the body never leaves its first shape.
using System.Collections.Generic;
using UnityEngine;

public class SoftObject : Component
{
    public List<GameObject> Joints = new List<GameObject>();

    // 回到初始形状; 这里不模拟软体, 形状从未改变
    public void Go_Initialize()
    {
    }
}
