/*
 * Signature of the touch callbacks that panels register through EventTriggerListener.
 */
using UnityEngine;

public delegate void OnTouchEventHandle(GameObject _listener, object _args, params object[] _params);
