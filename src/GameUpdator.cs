/*
 * Calls the overridable do_update once per second, starting one second after Awake, for as long as
 * the object stays active.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 一定期間ごとにアップデートする汎用スクリプト
/// </summary>
public class GameUpdator: MonoBehaviour
{
    private const float UPDATE_DURATION = 1f;
    
    void Awake(){
        StartCoroutine(update_period());
    }
    
    protected virtual void do_update(){}
    
    IEnumerator update_period(){
        while(true){
            yield return new WaitForSeconds(UPDATE_DURATION);
            do_update();
        }
    }
    
}
