/*
 * Declares two parameterless void delegate types for the failed and successful outcomes of a score
 * submission.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void delGSSubmitScoreFailedCallBack();

public delegate void delGSSubmitScoreSuccessCallBack();
