/*
 * Holds the selected environment, which TRURL.serverURL checks; it starts as Dev.
 */
using UnityEngine;

public static class GameData 
{
	public static GBEnvironment environment = GBEnvironment.Dev ;
}
