/*
 * Shows the current vacuum power and held HP count from Profile on two labels; Create instantiates
 * the prefab under a parent and fills the labels at once through do_update.
 */
using UnityEngine;

public class DebugParamLabelView : GameUpdator
{
	[SerializeField]
	private UILabel _vacuum_power;
	
	[SerializeField]
	private UILabel _get_hp;
	
	
	
	public static DebugParamLabelView Create(Transform trans){
		DebugParamLabelView dpl = Util.CreateObject<DebugParamLabelView>("Prefabs/Game/DebugParamLabel");
		dpl.transform.SetParent(trans, false);
		dpl.init();
		
		return dpl;
	}
	
	private void init(){
		do_update();
	}
	
	protected override void do_update(){

		_vacuum_power.text = "バキュームパワー:" + Profile.tempData.vacuumPower;
		_get_hp.text = "HPの所持数:" + Profile.playerData._hp;
		
	}
	
}
