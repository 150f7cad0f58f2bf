/*
 * Fills the result labels from Profile.playerData, keeps the HP label current and handles the
 * continue and share buttons. Continue returns to the battle scene, on some presses only after an
 * ad has finished.
 */
using UnityEngine;
using System.Collections;
using adf;

public class ResultManager : MonoBehaviour
{
    [SerializeField] private UILabel _score_val     = null;
    [SerializeField] private UILabel _best_val      = null;
    [SerializeField] private UILabel _hp_val        = null;

    /// <summary>
    /// Set by the interstitial's close callback and polled by check_admob_close.
    /// </summary>
    private bool _is_admob_close;

    /// <summary>
    /// Static, so the count survives scene reloads; an ad plays only when it is 0 before the press.
    /// </summary>
    static private int _advertising_count = 0;
    private int _bkhp = 0;

    public void Init()
    {
        gameObject.SetActive (true);
        _score_val.text = Profile.playerData._score.ToString();
        _best_val.text  = Profile.playerData._hiScore.ToString();
        _hp_val.text    = Profile.playerData._hp.ToString();
        _bkhp = Profile.playerData._hp;
    }

    void Update()
    {
        // Rewrites the label only when HP differs from the cached value.
        if ( _bkhp != Profile.playerData._hp ) {
            _hp_val.text = Profile.playerData._hp.ToString();
            _bkhp = Profile.playerData._hp;
        }
    }

    public void OnContinueButtonClick()
    {
        SoundManager.PlaySE ("se_tap");

        if (_advertising_count == 0) {
            // Shows an interstitial when Util.Rand(0, 2) returns 0 and a video otherwise; either
            // way the battle scene loads when the ad is done.
            if (Util.Rand (0, 2) == 0) {
                StartCoroutine (check_admob_close ());
                string ad_id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
                if (Application.platform == RuntimePlatform.Android) {
                    ad_id = "ca-app-pub-YYYYYYYYYYYYYYYY/YYYYYYYYYY"; //android
                }
                AdMobManager.ShowInterstitial (ad_id, () =>
                {
                    _is_admob_close = true;
                });
            } else {
                UnityAdsManager.ShowVideo((UnityAdsShowResult result) =>
                {
                    SceneGameManager.FadeIn(SceneName.battle);
                });
            }
        } else {
            SceneGameManager.FadeIn(SceneName.battle);
        }
        _advertising_count += 1;
        // Wraps the press count: e.g. with advertisingCount 3, ads come on presses 1, 4 and 7.
        _advertising_count %= ParamManager.param.advertisingCount;
    }

    public void OnShareButtonClick()
    {
        SoundManager.PlaySE ("se_tap");
        SNSManager.CaptureShare("Super Horizonのスコア :" + Profile.playerData._score, "http://www.game-site.example/");
	}

    /// <summary>
    /// Polls each fixed-update step until the interstitial closes, then fades to battle.
    /// </summary>
    IEnumerator check_admob_close()
    {
        while (!_is_admob_close) {
            yield return new WaitForFixedUpdate();
        }
        SceneGameManager.FadeIn(SceneName.battle);
    }
}
