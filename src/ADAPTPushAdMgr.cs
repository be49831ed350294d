/*
 * Declares ten void delegate types for push ad events, covering click, show and close for both
 * plain and video ads.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void delpushadclclickCallBack();

/// <summary>
/// The click and show events each have a variant that passes an app name string; the close events
/// have only the parameterless form.
/// </summary>
public delegate void delpushadclclicknameCallBack(string appName);

public delegate void delpushadcloseCallBack();

public delegate void delpushadshowCallBack();

public delegate void delpushadshownameCallBack(string appName);

public delegate void delpushadvideoclclickCallBack();

public delegate void delpushadvideoclclicknameCallBack(string appName);

public delegate void delpushadvideocloseCallBack();

public delegate void delpushadvideoshowCallBack();

public delegate void delpushadvideoshownameCallBack(string appName);
