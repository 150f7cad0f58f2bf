/*
 * Handles the buttons under the game screen: the sound toggle, upgrades, the leaderboard and an
 * external page. On start it waits for the saved system settings, then applies them to the sound
 * volumes and the sound button's sprite.
 */
using UnityEngine;
using System.Collections;
using adf;

public class GameUnderButtonManager : MonoBehaviour
{
    //SE ボタン
    [SerializeField] UISprite _sound_btn = null;

    //アップグレードマネージャ
    [SerializeField] UpgradeManager _upgrade_manager = null;

    void Start()
    {
        StartCoroutine(init());
    }

    IEnumerator init()
    {
        while (Profile.systemData == null) yield return new WaitForEndOfFrame();

        SoundManager.VolumeBGM(Profile.systemData._volumeBgm ? 1f : 0f);
        SoundManager.VolumeSE(Profile.systemData._volumeSE ? 1f : 0f);

        _sound_btn.spriteName = Profile.systemData._volumeBgm ? "button_sound" : "button_sound_off";
    }

    public void OnClickSoundButton()
    {
        SoundManager.PlaySE("se_tap");
        // Each flag is flipped on its own, and the sprite follows only the BGM flag. The settings
        // are saved before they are applied.
        Profile.systemData._volumeBgm = !Profile.systemData._volumeBgm;
        Profile.systemData._volumeSE = !Profile.systemData._volumeSE;
        ClassWriter.SaveFile(Profile.systemData, "SystemData");

        SoundManager.VolumeBGM(Profile.systemData._volumeBgm ? 1f : 0f);
        SoundManager.VolumeSE(Profile.systemData._volumeSE ? 1f : 0f);

        _sound_btn.spriteName = Profile.systemData._volumeBgm ? "button_sound" : "button_sound_off";
        // Setting normalSprite as well makes the button's normal state show the new sprite.
        _sound_btn.gameObject.GetComponent<UIButton>().normalSprite = _sound_btn.spriteName;
    }

    public void OnClickUpgradeButton()
    {
        SoundManager.PlaySE("se_tap");
        _upgrade_manager.Init();
    }

    //ボタン処理：　ランキング
    public void OnClickRankingButton()
    {
        SoundManager.PlaySE("se_tap");

        RankingManager.ShowLeaderboard();
    }

    public void OnClickSellatraButton()
    {
        SoundManager.PlaySE("se_tap");
        Application.OpenURL("http://www.studio-site.example/#!game/page");
    }
}
