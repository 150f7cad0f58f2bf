/*
 * Base for game events. Subclasses override EventInitialize, EventExecute and EventFinalize, and
 * call EventExit when done, which sets isExit and calls the exit handler. EventUpdate runs a small
 * state machine: a state set through stateNext waits until the next update, which swaps it in.
 */
using UnityEngine;
using System;
using System.Collections;

public class StateGameEventBase : MonoBehaviour
{
    private Action  _stateFunction;
    private Action  _stateNext;
    private float   _stateTimer;
    private bool    _exit;
    private bool    _cancel;
    private Action  _exitHandler;

    virtual public void EventInitialize()
    {
    }

    void EventUpdate()
    {
        // Switching resets stateTimer, so a new state's first call sees 0.
        if( _stateNext != null ) {
            _stateFunction = _stateNext;
            _stateNext   = null;
            _stateTimer  = 0;
        }
        if( _stateFunction != null ) {
            _stateFunction();
            // The timer advances on the AnimeScore clock, after the state function has run.
            _stateTimer += deltaTime;
        }
    }

    virtual public IEnumerator EventExecute()
    {
        yield return null;
    }

    virtual public void EventFinalize()
    {
    }

    public float deltaTime { get { return AppTime.deltaTime[(int)AppTime.Type.AnimeScore]; } }
    public Action  stateNext { set { _stateNext = value; } }
    public float   stateTimer { get { return _stateTimer; } }

    /// <summary>
    /// exitHandler must be set before this point; otherwise only the flag changes.
    /// </summary>
    protected void EventExit()
    {
        _exit = true;
        if( _exitHandler != null ) {
            _exitHandler();
        }
    }

    private void EventCancel()
    {
        _cancel = true;
    }

    public bool    isExit { get { return _exit; } }
    public bool    isCanceled { get { return _cancel; } }
    public Action  exitHandler { set { _exitHandler = value; } }
}
