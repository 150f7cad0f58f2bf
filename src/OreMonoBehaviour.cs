using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour with an action machine: actionNext switches the action that action() runs.
/// </summary>
public class OreMonoBehaviour : MonoBehaviour
{
    private Action _action_now = null;
    private Action _action_next = null;
    private bool _action_is_first = false;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    public Action actionNext { set { _action_next = value; } }
    public Action actionNow { get { return _action_now; } }
    // True during the first action() call after a switch.
    public bool actionIsFirst { get { return _action_is_first; } }

    // Turns every renderer of the object and its children on or off.
    public bool visibility
    {
        set
        {
            foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = value;
        }
    }

    protected void action()
    {
        _action_is_first = _action_next != null;
        if (_action_is_first)
        {
            _action_now = _action_next;
            _action_next = null;
        }
        if (_action_now != null) _action_now();
    }
}
