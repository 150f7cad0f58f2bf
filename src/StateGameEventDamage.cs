/*
 * Damage event that ends itself after 0.25 s of Playing time.
 */
using UnityEngine;
using System.Collections;

public class StateGameEventDamage : StateGameEventBase
{
    private float _damage_timer;

    public override void EventInitialize ()
    {
        _damage_timer = 0f;
        // Started by name so that EventFinalize can stop it by name if the event is cut short.
        StartCoroutine ("EventExecute");
    }

    public override void EventFinalize ()
    {
        StopCoroutine ("EventExecute");
    }

    public override IEnumerator EventExecute ()
    {
        // E.g. at 0.02 s per frame, 13 frames pass before EventExit.
        while (_damage_timer < 0.25f) {
            _damage_timer += AppTime.deltaTime [(int)AppTime.Type.Playing];
            yield return new WaitForEndOfFrame ();
        }
        EventExit ();
    }
}
