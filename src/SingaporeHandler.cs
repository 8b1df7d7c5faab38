/*
 * Delegate type taking a single GameObject and returning nothing.
 */
using UnityEngine;

public delegate void SingaporeHandler(GameObject obj);
