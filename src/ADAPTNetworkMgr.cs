/*
 * Declares one delegate type whose handlers receive a network state as a plain int.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void delNetworkStateChangedCallBack(int nState);
