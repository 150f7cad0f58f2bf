using UnityEngine;

/// <summary>
/// Iphoneで落ちる処理を回避する為のクラス
/// </summary>
public class GBLocalize {

	/// <summary>
	/// GetTextByIDをこのメソッドで回避する
	/// </summary>
	/// <param name="key">Key.</param>
	public static string Get(string key){
		return Localization.Get(key);
	}
	
	/// <summary>
	/// GetTextByIDを元にFormatを回避する
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="replace_list">Replace_list.</param>
	public static string Get(string key, params string[] replace_list){
		// replace_list fills the {0}, {1}… placeholders of the localized text in order.
		return string.Format(Localization.Get(key) , replace_list);
	}
	
}
