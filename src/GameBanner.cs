/*
 * Plays a start or goal banner with NGUI position tweens, chosen by Init. The start banner slides
 * in, holds, slides off the top and hides itself; the goal banner and its overlay slide in and
 * stay.
 */
using UnityEngine;

public class GameBanner : MonoBehaviour
{
    public enum BannerType {
        Start,
        Goal,
    }

	[SerializeField]
	private UISprite _start_banner;

	[SerializeField]
	private UISprite _goal_banner;

	[SerializeField]
	private GameObject _goal_overlay;
    
    private BannerType _banner_type;



	
	public void Init(BannerType banner_type){
        _banner_type = banner_type;

        switch (_banner_type) {
        case BannerType.Start:
            create_start_banner();
            break;

        case BannerType.Goal:
            create_start_goal();
            break;

        }
	}

	private void create_start_banner(){
		_start_banner.gameObject.SetActive(true);
		// Starts below view at y -1100 and rises to -368 over 0.5 seconds.
		_start_banner.transform.localPosition = new Vector3 (0, -1100, 0);
		
		var tween_position = TweenPosition.Begin(_start_banner.gameObject, 0.5f, new Vector3 (0, -368, 0));
		tween_position.delay = 0f;
		
		// After a one-second hold, moves to y 800 in 0.4 seconds, then deactivates the banner.
		EventDelegate.Callback update_banner_end = () => {			
			tween_position = TweenPosition.Begin(_start_banner.gameObject, 0.4f, new Vector3 (0, 800, 0));
			tween_position.delay = 1f;
			
			EventDelegate.Callback on_finished_banner = () => {
			_start_banner.gameObject.SetActive(false);
				
			};
			EventDelegate.Set(tween_position.onFinished,on_finished_banner);
		};
		
		// EventDelegate.Set replaces the tween's finish handlers rather than adding one.
		EventDelegate.Set(tween_position.onFinished,update_banner_end);
	}

	private void create_start_goal(){
		_goal_overlay.SetActive (true);
		_goal_banner.gameObject.SetActive(true);
		_goal_banner.transform.localPosition = new Vector3 (0, -800, 0);
		TweenPosition.Begin(_goal_banner.gameObject, 0.5f, new Vector3 (0, -128, 0));
	}
}
