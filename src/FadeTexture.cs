/*
 * Fades an NGUI texture between two alpha values and reports when the fade ends. Create reuses or
 * instantiates the shared FadeTexture prefab, attaches it to the given UIRoot and starts it
 * transparent. SetTweenAlpha stores the fade settings in fields that the tween_alpha coroutine
 * reads after its delay, and tween_alpha_end relays the finish to the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// フェード用テクスチャ
/// </summary>
public class FadeTexture : MonoBehaviour {

    private Action                  _tween_alpha_end_cbk;

    [SerializeField] private UITexture _texture;                // テクスチャ
    private float                   _to_alpha;                  // 目標
    private float                   _from_alpha;                // 始めのアルファ値
    private float                   _delay_time;                // 開始するのディレイタイム
    private float                   _animetion_time;            // アニメーション時間

    /// <summary>
    /// ゲームオブジェクトの表示・非表示
    /// </summary>
    /// <value>表示非表示</value>
    public bool isEnable { 
        get { return gameObject.activeSelf; }
        // Deactivating the object also stops a tween_alpha coroutine still in its delay, so that
        // fade never starts and its callback never runs.
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// アルファ値
    /// </summary>
    /// <value>アルファ値</value>
    public float alpha {
        get { return _texture.alpha; }
        set { _texture.alpha = value; }
    }

    /// <summary>
    /// フェードテクスチャを作成する
    /// </summary>
    /// <returns>フェードテクスチャ</returns>
    /// <param name="parent">乗せる場所</param>
    /// <param name="ui_root">乗せるUIRoot</param>
    public static FadeTexture Create(Transform parent, UIRoot ui_root) {
        GameObject fadetexture_prefab = GameObject.Find("FadeTexture");
        if (fadetexture_prefab == null) {
            fadetexture_prefab = Instantiate(Resources.Load("Prefabs/Common/FadeTexture"), Vector3.zero, Quaternion.identity) as GameObject;
        }

        FadeTexture ft = fadetexture_prefab.transform.FindChild("FadeTexture").GetComponent<FadeTexture>();

        // The panel is anchored to the UIRoot with all offsets zero, so it stretches over the
        // root.
        fadetexture_prefab.transform.parent = ui_root.transform;
        fadetexture_prefab.GetComponent<UIPanel>().SetAnchor(ui_root.gameObject, 0, 0, 0, 0);

        // Giving the root this name lets the next Create find it instead of instantiating another
        // copy.
        fadetexture_prefab.name = "FadeTexture";
        ft.init(ui_root);

        return ft;
    }

    private void init(UIRoot ui_root) {
        // Starts fully transparent until a fade is requested.
        _texture.alpha = 0.0f;
    }


    /// <summary>
    /// フェードのトゥイーンアニメーションを行う
    /// </summary>
    /// <param name="from">始めのアルファ値（0.0～1.0）</param>
    /// <param name="to">終点のアルファ値（0.0～1.0）</param>
    /// <param name="cbk">トゥイーンが終わった時のコールバック処理（nullならコールバック無し）</param>
    /// <param name="delay_time">トゥイーンが始まるまでの時間（float型）</param>
    /// <param name="animetion_time">トゥイーンの時間（float型）</param>
    public void SetTweenAlpha(float from, float to, Action cbk, float delay_time, float animetion_time) {
        _tween_alpha_end_cbk = cbk;
        _animetion_time   = animetion_time;
        _to_alpha        = to;
        _from_alpha      = from;
        // A second call before the first delay ends overwrites these fields, so both coroutines
        // use the latest values.
        _delay_time      = delay_time;

        StartCoroutine(tween_alpha());
    }

    /// <summary>
    /// フェードのトゥイーンアニメーション(コルーチン)
    /// </summary>
    IEnumerator tween_alpha() {
        yield return new WaitForSeconds(_delay_time);

        // Alpha snaps to the start value only after the delay; for example SetTweenAlpha(0, 1, cb,
        // 0.5f, 1f) leaves alpha unchanged for 0.5 s, then raises it from 0 to 1 over 1 s, and cb
        // runs about 1.5 s after the call.
        _texture.alpha = _from_alpha;

        TweenAlpha.Begin(gameObject, _animetion_time, _to_alpha);

        EventDelegate.Add(GetComponent<TweenAlpha>().onFinished, tween_alpha_end);
    }

    private void tween_alpha_end() {
        if (_tween_alpha_end_cbk != null) _tween_alpha_end_cbk();
    }
}
