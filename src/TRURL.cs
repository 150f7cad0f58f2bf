/*
 * Builds server addresses. serverURL picks a base by GameData.environment, the API address appends
 * "/api/", and other getters return fixed strings, with the store address empty.
 */
using System;
//接続先URL管理クラス
//常に使用したい場合はGameDataにセットする

public class TRURL
{
	
	// アセットバンドルのファイル名はすべて小文字にしておく
	public static string GetHttpResourceURL( string asset_name )
	{
		// Only the last path segment is kept, so "Stages/World1" becomes "world1" and then
		// serverURL + "/res/Android/world1.unity3d"; a name without a slash is used whole.
		string[] data = asset_name.Split( '/' ) ;

		string str = data[ data.Length - 1 ].ToLower() ;
		
		return serverURL + "/res/Android/" + str + ".unity3d" ;
	}

    public static string serverURL
    {
        get
        {
            if ( GameData.environment == GBEnvironment.Dev )
			{
                return "http://api-dev.example";
			}
			return "http://api-dev.example";
        }
    }
    
    public static string GetHttpServerURL()
    {
        return serverURL + "/api/";
    }

	public static string GetStoreURL()
	{
		return string.Empty;
	}

	public static string GetInformationURL()
	{
		return "http://google.com";
	}

	public static string GetInviteCodeInformationURL()
	{
		return "http://www.yahoo.co.jp/";
	}
    
    public static string GetSupportURL()
    {
        return "https://www.bing.com/";
    }
}
