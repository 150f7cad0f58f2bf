/*
 * Fades a texture under the scene's UIRoot to cover scene changes. FadeIn raises alpha from 0 to 1
 * and then loads the named scene. FadeOut lowers alpha from 1 to 0, runs an optional callback and
 * hides the texture. The texture is created on first use and dropped after each load.
 */
using UnityEngine;

public class SceneManager
{
	protected static FadeTexture __fade_texture = null;
	protected static FadeTexture _fade_texture{
		get{ 
			if(__fade_texture != null) return __fade_texture;
			__fade_texture = FadeTexture.Create(_ui_root.transform, _ui_root);
			return __fade_texture;
		}
		set{ 
			__fade_texture = value; 
		}
	}

	protected static UIRoot __ui_root = null;
	protected static UIRoot _ui_root {
		get {
			// Unity's == treats a destroyed object as null, so a UIRoot lost in a scene change is
			// looked up again.
			if(__ui_root == null) __ui_root = GameObject.FindObjectOfType<UIRoot>();
			return __ui_root; 
		}
	}

    protected static string _scene_name;
    protected static string _prev_scene_name;
	public static string prevSceneName { get { return _prev_scene_name; } }
	protected static System.Action _fade_out_end = null;
	
	public static void FadeIn( string scene_name, float animetion_time = 0.4f ){
		_fade_texture.isEnable = true;
		_scene_name = scene_name;
		_fade_texture.SetTweenAlpha( 0, 1, fade_in_end, 0, animetion_time );
	}
	
	public static void FadeOutInit(){
		_fade_texture.isEnable = true;
		_fade_texture.alpha = 1;
	}

	public static void FadeOut( float delay_time, float animetion_time, System.Action cbk ){
		_fade_out_end = cbk;
		fade_out( delay_time, animetion_time );
	}
	
	/// <summary>
	/// This overload leaves any callback stored by an earlier call in place.
	/// </summary>
	public static void FadeOut( float delay_time =  0, float animetion_time = 0.4f ){
		fade_out( delay_time, animetion_time );
	}
	
	 private static void fade_out( float delay_time, float animetion_time ){
		_fade_texture.isEnable = true;
		_fade_texture.SetTweenAlpha( 1, 0, fade_out_end, delay_time, animetion_time );
	}
	
	protected static void fade_in_end(){
	    // This is read before LoadLevel, so it names the scene being left.
	    _prev_scene_name = Application.loadedLevelName;
		Application.LoadLevel(_scene_name);
		reset();
	}
	
	protected static void fade_out_end(){
		if( _fade_out_end != null ) _fade_out_end();
		_fade_texture.isEnable = false;
		_fade_out_end = null;
	}

	protected static void reset(){
		_fade_texture = null;
		_scene_name = string.Empty;
		_fade_out_end = null;
	}

	private void OnDestroy() {
		__ui_root = null;
	}
}
