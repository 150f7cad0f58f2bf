/*
 * Base for each scene's top manager: on Start it makes sure one persistent BaseManager object
 * exists, then calls init for subclasses.
 */
using UnityEngine;

/// <summary>
/// 各シーンの一番親となるマネージャが継承すべきマネージャ
/// </summary>
public class CommonBaseManager : MonoBehaviour {

    private readonly string _prefab_name = "BaseManager";

	protected virtual void Awake() {
    }
	protected virtual void Start() {
        if (!GameObject.Find(_prefab_name)) {
            var go = Instantiate(Resources.Load("Prefabs/Common/" + _prefab_name)) as GameObject;
            // Renamed so the Find above matches it in later scenes.
            go.name = _prefab_name;
            DontDestroyOnLoad(go);
        }
        init();
    }
    protected virtual void init() {
    }

    protected virtual void Update() {
    }	
    

}
