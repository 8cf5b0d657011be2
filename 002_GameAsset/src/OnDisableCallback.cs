/*
 * Runs one stored action each time this component is disabled. Calling SetCallback again replaces
 * the earlier action.
 */
using System;
using UnityEngine;

public class OnDisableCallback : MonoBehaviour {
    Action callback;

    public void SetCallback(Action _callback) {
        callback = _callback;
    }

    void OnDisable() {
        if( callback != null) {
            callback();
        }
    }
}
