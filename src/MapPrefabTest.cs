/*
 * Spawns one prefab at start and another every five seconds, cycling through the serialized list
 * and placing each five units above the last as a static child of this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPrefabTest : MonoBehaviour {

	[SerializeField]
	private GameObject[]		_prefab_list;		// 建物のプレハブが複数つっこまれてくる(今回はテスト)

	private List<GameObject>	_instantiated = new List<GameObject>();
	private float				_elapsed_time;
	private int					_index;

	private void Start() {
		instantiate_prefab();
	}

	private void Update() {
		_elapsed_time += Time.deltaTime;
		if( _elapsed_time > 5.0f ) {
			instantiate_prefab();
			_elapsed_time = 0.0f;
		}
	}

	private void instantiate_prefab() {
		GameObject go = Instantiate( _prefab_list[ _index % _prefab_list.Length ] );
		go.transform.parent = transform;
		go.isStatic = true;

		// 縦に5間隔で配置する
		go.transform.position = new Vector3( 0, 5 * _index, 0 );
		_index++;

		_instantiated.Add( go );
		// Re-combines all static children after each spawn so the new one joins the batch.
		StaticBatchingUtility.Combine( transform.gameObject );
	}
}
