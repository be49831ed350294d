/*
 * Declares six parameterless void delegate types for ad event callbacks, so their handlers receive
 * no event data.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void delclickAdCallBack();

public delegate void delcloseAdCallBack();

public delegate void delfetchFailedAdCallBack();

public delegate void delfetchSuccessAdCallBack();

public delegate void delshowAdCallBack();

public delegate void dellocalvideocloseCallBack();
