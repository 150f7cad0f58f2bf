/*
 * Switches scenes behind a fade. FadeIn stores the target scene and fades the overlay in over
 * animetion_time. fade_in_end then either loads the scene or first shows a pollution counter.
 * PollutionCount counts the displayed level down to the stage's air pollution and then loads the
 * scene itself, so both paths end in load_next_scene.
 */
using UnityEngine;
using System.Collections;

public class SceneGameManager : SceneManager
{
    public static void FadeIn(string scene_name, bool is_pollution_draw = false, float animetion_time = 0.4f)
    {
        _fade_texture.isEnable = true;
        _scene_name = scene_name;
        _is_pollution_draw = is_pollution_draw;
        _fade_texture.SetTweenAlpha (0.0f, 1.0f, fade_in_end, 0.0f, animetion_time);
    }

    /// <summary>
    /// Chosen on each FadeIn call and read when the fade ends.
    /// </summary>
    private static bool _is_pollution_draw;

    static private void fade_in_end()
    {
        if (_is_pollution_draw) {
            GameObject clone = GameObject.Instantiate (Resources.Load<GameObject> ("Prefabs/Game/GameScenePollutionLabel"));
            clone.transform.SetParent (__fade_texture.transform, false);
            clone.AddComponent<PollutionCount> ();
        } else {
            load_next_scene ();
        }
    }

    static private void load_next_scene()
    {
        _prev_scene_name = Application.loadedLevelName;
        // The battle scene starts with fresh temp data and loads on top of the stage's map scene.
        if (_scene_name == SceneName.battle) {
            Profile.ResetTempData();
            Application.LoadLevel(Profile.playStageData.mapSceneName);
            Application.LoadLevelAdditive(_scene_name);
        } else {
            Application.LoadLevel(_scene_name);
        }
        reset();
    }


    public class PollutionCount : MonoBehaviour
    {
        private UILabel _val_text;

        void Start()
        {

            // The cloned label prefab needs a child named Label-Val.
            _val_text = transform.Find ("Label-Val").GetComponent<UILabel> ();
            _val_text.text = Profile.tempData.startPollutionLevelText + "%";
            StartCoroutine (pollution_count ());
        }

        private IEnumerator pollution_count()
        {
            // Steps down by 1 every 0.1 s and clamps at the target. E.g. 45 to 42 shows 44, 43 and
            // 42, then waits 0.1 s more and loads, about 0.4 s in all. When the start is already
            // at or below the target, nothing is counted.
            while (Profile.tempData.startPollutionLevel > Profile.playStageData.airPollution) {
                Profile.tempData.startPollutionLevel -= 1;
                if (Profile.tempData.startPollutionLevel < Profile.playStageData.airPollution) {
                    Profile.tempData.startPollutionLevel = Profile.playStageData.airPollution;
                }
                _val_text.text = Profile.tempData.startPollutionLevelText + "%";
                yield return new WaitForSeconds (0.1f);
            }
            yield return new WaitForSeconds (0.1f);
            SceneGameManager.load_next_scene ();
        }
    }
}
