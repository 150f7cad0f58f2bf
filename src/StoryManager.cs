/*
 * Advances comic pages on each tap with a confirm sound, and fades to the world map after the last
 * page.
 */
using UnityEngine;

public class StoryManager : CommonBaseManager {

	// 漫画の画像(スプライト)
	[SerializeField]
	private UISprite	_story_comic_image;
	
	private readonly int	STORY_BG_ALL		= 3;			// 背景は背景を含めた数
	
	
	protected override void Start() {
        base.Start();
    }
	
	protected override void init() {
		base.init();
	}
	
	public void OnStoryImageClick() {
		SoundManager.PlaySE( "se_sys_ok" );
		// The page number is the sprite name minus "comic_": at comic_3, equal to STORY_BG_ALL,
		// the scene changes instead of advancing.
		int index = Util.ToInt( _story_comic_image.spriteName.Replace( "comic_", string.Empty ) );
		if( index == STORY_BG_ALL ) {
			SceneManager.FadeIn( SceneName.worldMap, 0.4f );
		} else {
			_story_comic_image.spriteName = "comic_" + ( index + 1 );
		}
	}
}
