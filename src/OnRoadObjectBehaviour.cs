/*
 * Places an object relative to the Ground object by a position along the road, a sideways swing
 * and a height; calc_position passes road position and swing to Ground.calc_pos and adds the
 * height on Y.
 */
using UnityEngine;

public class OnRoadObjectBehaviour : OreMonoBehaviour {
	float _roadpos;
	float _swing;
	float _height;
	Util.GameObjectAccessor<Ground> _ground = new Util.GameObjectAccessor<Ground> ("Ground");

	public float roadPos {
		set {
			_roadpos = value;
		}
		get {
			return _roadpos;
		}
	}
	public float roadpos {
		set {
			_roadpos = value;
		}
		get {
			return _roadpos;
		}
	}
	public float swing {
		set {
			_swing = value;
		}
		get {
			return _swing;
		}
	}
	public float height {
		set {
			_height = value;
		}
		get {
			return _height;
		}
	}
	public Ground ground {
		get {
			return _ground.mono;
		}
	}
	public Vector3 calc_position() {
		return _ground.mono.calc_pos(_roadpos, _swing) + new Vector3(0f, _height, 0f);
	}
}
