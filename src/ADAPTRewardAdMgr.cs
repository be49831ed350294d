/*
 * Declares two delegate types for rewarded video outcomes, each passing the video tag string to
 * its handler.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void delfinshRewardedVedioCallBack(string vediotag);

public delegate void delnotfinshRewardedVedioCallBack(string vediotag);
