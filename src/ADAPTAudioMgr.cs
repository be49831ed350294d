/*
 * Declares two parameterless void delegate types for audio start and finish callbacks.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void delfinishAudioCallBack();

public delegate void delstartAudioCallBack();
