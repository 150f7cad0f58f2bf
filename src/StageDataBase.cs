/*
 * Builds one stage's settings from a row of text columns, reading each field at the position given
 * by the nested column enum and converting numbers with Util.ToInt and Util.ToFloat. Fixed-size
 * arrays hold the per-pollution-level scene names, map prefab names, map part numbers for each
 * pollution level and the per-level down parameters. The public constants set the array sizes and
 * bound the read loops.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageDataBase {
	public static readonly int TRASH_ALL = 1;
	public static readonly int MAP_PARTS_ALL = 10;
	public static readonly int MAP_PREFAB_ALL = 4;
	public static readonly int POLLUTION_LEVE_MAX = 3;
	
	/// <summary>
	/// Column positions in the row: WORLD is 0 and MAP_DOWN_POLLUTION_LEVEL_MIN is 56, so a row
	/// needs at least 57 entries or the list indexer throws. Positions are fixed, so the six trash
	/// columns occupy 5 to 10 however many of them are read.
	/// </summary>
	enum ListIndex {
		WORLD = 0,
		STAGE,
		NAME,
		ENERGY,
		BOSS_ID,
		IS_TRASH1,
		IS_TRASH2,
		IS_TRASH3,
		IS_TRASH4,
		IS_TRASH5,
		IS_TRASH6,
		TEXT,
		LOCKED,
		IDO,
		KEIDO,
		RADIOUS,
		MAP_BUILDING_NAME,
		MAP_SCENE_NAME_POLLUTION_LEVEL_MAX,
		MAP_SCENE_NAME_POLLUTION_LEVEL_MIDDLE,
		MAP_SCENE_NAME_POLLUTION_LEVEL_MIN,
		MAP_PREFAB_NAME1,
		MAP_PREFAB_NAME2,
		MAP_PREFAB_NAME3,
		MAP_PREFAB_NAME4,
		MAP_PARTS_1_POLLUTION_LEVEL_MAX,
		MAP_PARTS_2_POLLUTION_LEVEL_MAX,
		MAP_PARTS_3_POLLUTION_LEVEL_MAX,
		MAP_PARTS_4_POLLUTION_LEVEL_MAX,
		MAP_PARTS_5_POLLUTION_LEVEL_MAX,
		MAP_PARTS_6_POLLUTION_LEVEL_MAX,
		MAP_PARTS_7_POLLUTION_LEVEL_MAX,
		MAP_PARTS_8_POLLUTION_LEVEL_MAX,
		MAP_PARTS_9_POLLUTION_LEVEL_MAX,
		MAP_PARTS_10_POLLUTION_LEVEL_MAX,
		MAP_PARTS_1_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_2_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_3_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_4_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_5_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_6_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_7_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_8_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_9_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_10_POLLUTION_LEVEL_MIDDLE,
		MAP_PARTS_1_POLLUTION_LEVEL_MIN,
		MAP_PARTS_2_POLLUTION_LEVEL_MIN,
		MAP_PARTS_3_POLLUTION_LEVEL_MIN,
		MAP_PARTS_4_POLLUTION_LEVEL_MIN,
		MAP_PARTS_5_POLLUTION_LEVEL_MIN,
		MAP_PARTS_6_POLLUTION_LEVEL_MIN,
		MAP_PARTS_7_POLLUTION_LEVEL_MIN,
		MAP_PARTS_8_POLLUTION_LEVEL_MIN,
		MAP_PARTS_9_POLLUTION_LEVEL_MIN,
		MAP_PARTS_10_POLLUTION_LEVEL_MIN,
		MAP_DOWN_POLLUTION_LEVEL_MAX,
		MAP_DOWN_POLLUTION_LEVEL_MIDDLE,
		MAP_DOWN_POLLUTION_LEVEL_MIN,
	}

	// paramファイルにはない(特別)
	public int color = 0;		// ステージで利用するゴミの数によって自動的に設定される

	public int world;
	public int stage;
	public string name;
	public int energy;
	public int bossId;
	// 利用するゴミ一覧(1以上で利用される、6個以上のゴミが用意されても良いように配列化しておく)
	public int[] isTrash = new int[TRASH_ALL];
	public string text;
	public bool locked;

	Vector3 _sphere_coord;		// マップ上の座標
	public string worldMapBuildingResource;	// マップ上の建物モデル

	public string[] mapSceneName = new string[POLLUTION_LEVE_MAX];					// 街のシーンの名称
	public string[] mapPrefabs = new string[MAP_PREFAB_ALL];						// 街の名称(MAP_PREFAB_ALL)
	public int[] mapPartsPollutionMaxNo = new int[MAP_PARTS_ALL];					// MAPの種類値一覧(MAP_PARTS_ALL)
	public int[] mapPartsPollutionMidNo = new int[MAP_PARTS_ALL];					// MAPの種類値一覧(MAP_PARTS_ALL)
	public int[] mapPartsPollutionMinNo = new int[MAP_PARTS_ALL];					// MAPの種類値一覧(MAP_PARTS_ALL)
	public int[] mapDownPollutionParam = new int[POLLUTION_LEVE_MAX];
	
	public StageDataBase(List<string> list) {
#region
		world = Util.ToInt( list[ (int)ListIndex.WORLD ] );
		stage = Util.ToInt( list[ (int)ListIndex.STAGE ] );
		name = list[ (int)ListIndex.NAME ];
		energy = Util.ToInt( list[ (int)ListIndex.ENERGY ] );
		bossId = Util.ToInt( list[ (int)ListIndex.BOSS_ID ] );
		for( int i = 0; i < TRASH_ALL; i++ ) {
			isTrash[i] = Util.ToInt( list[ (int)ListIndex.IS_TRASH1 + i ] );
			// color counts positive trash entries; with TRASH_ALL at 1, a row value of 3 gives
			// color 1 and a value of 0 leaves color at 0.
			if( isTrash[i] > 0 ) {
				color++;
			}
		}
		text = list[ (int)ListIndex.TEXT ];
#endregion
		locked = false;			// 解放中
		// Only a parsed value of exactly 1 locks the stage; 0, 2 or any other value leaves it
		// open.
		if( Util.ToInt( list[ (int)ListIndex.LOCKED ] ) == 1 ) {	//ロック中の指示がある場合
			locked = true;
		}
#region
		// Packs IDO, KEIDO and RADIOUS into x, y and z in that order.
		_sphere_coord = new Vector3(Util.ToFloat(list[(int)ListIndex.IDO]),Util.ToFloat(list[(int)ListIndex.KEIDO]),Util.ToFloat(list[(int)ListIndex.RADIOUS]));
		worldMapBuildingResource = list[ (int)ListIndex.MAP_BUILDING_NAME ];		// マップ名称
#endregion
		// Level arrays run from MAX to MIN: index 0 is the MAX column, 1 is MIDDLE and 2 is MIN;
		// mapDownPollutionParam uses the same order.
		for( int i = 0; i < POLLUTION_LEVE_MAX; i++ ) {
			mapSceneName[i] = list[ (int)ListIndex.MAP_SCENE_NAME_POLLUTION_LEVEL_MAX + i ];
		}
		for( int i = 0; i < MAP_PREFAB_ALL; i++ ) {
			mapPrefabs[i] = list[ (int)ListIndex.MAP_PREFAB_NAME1 + i ];
		}
		// Part i+1 lands at index i; for example mapPartsPollutionMaxNo[0] comes from column 24,
		// and the MIDDLE and MIN blocks start at columns 34 and 44.
		for( int i = 0; i < MAP_PARTS_ALL; i++ ) {
			mapPartsPollutionMaxNo[i] = Util.ToInt( list[ (int)ListIndex.MAP_PARTS_1_POLLUTION_LEVEL_MAX + i ] );
		}
		for( int i = 0; i < MAP_PARTS_ALL; i++ ) {
			mapPartsPollutionMidNo[i] = Util.ToInt( list[ (int)ListIndex.MAP_PARTS_1_POLLUTION_LEVEL_MIDDLE + i ] );
		}
		for( int i = 0; i < MAP_PARTS_ALL; i++ ) {
			mapPartsPollutionMinNo[i] = Util.ToInt( list[ (int)ListIndex.MAP_PARTS_1_POLLUTION_LEVEL_MIN + i ] );
		}
		for( int i = 0; i < POLLUTION_LEVE_MAX; i++ ) {
			mapDownPollutionParam[i] = Util.ToInt( list[ (int)ListIndex.MAP_DOWN_POLLUTION_LEVEL_MAX + i ] );
		}
	}
}
