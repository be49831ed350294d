/*
 * Declares one delegate type whose handlers take a single string, for test callbacks.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public delegate void testFuncCallback(string testString);
