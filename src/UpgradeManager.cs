/*
 * Upgrade dialog: Init rebuilds the success effect and the price table, then shows the current and
 * next player model sprites with the HP price. OnUpgradeHp spends HP, raises the model number,
 * saves player data and closes the dialog. Init must run before OnUpgradeHp, which indexes the
 * table that Init builds.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {
	
	[SerializeField]
	private UISprite	_befor_model;
	[SerializeField]
	private UISprite	_after_model;
	[SerializeField]
	private UILabel		_sale_hp;
	[SerializeField]
	private Player		_player;

	private GameObject	_effect;
	
	public static readonly int	UPGRADE_MAX	= 8;
	
	// 強化毎に必要なHP料引き去る
	private int[]		UPGRADE_HP	= null;
	
	public void Init() {
		if( _effect != null ) {
			Destroy( _effect );
		}
		_effect = Util.InstantiateGameObject("Effects/Efc_UpgradeSuccess");
		foreach( Renderer renderer in _effect.GetComponentsInChildren<Renderer>() ) {
			renderer.sortingLayerName = "Effect";
		}
		_effect.SetActive( false );
		
		if( UPGRADE_HP != null ) {
			UPGRADE_HP = null;
		}
		// Index n holds the price for going from model n to n+1: index 0 is 0 and index 2 is
		// upgradePrice3.
		UPGRADE_HP = new int[] { 0,
			ParamManager.param.upgradePrice2,
			ParamManager.param.upgradePrice3,
			ParamManager.param.upgradePrice4,
			ParamManager.param.upgradePrice5,
			ParamManager.param.upgradePrice6,
			ParamManager.param.upgradePrice7,
			ParamManager.param.upgradePrice8,
		};
		
		// インスタンス生成後にアップグレードをチェックする為に使用
		if( base.gameObject.activeSelf == false ) {
			base.gameObject.SetActive( true );
		}
		
		// 画像
		_befor_model.spriteName		= "Img_Ply_charaB_" + Profile.playerData.fileModelNo;
		if( Profile.playerData._modelNo < UPGRADE_MAX ) {
			// Pads to three digits, so model 2 shows sprite Img_Ply_charaB_003.
			_after_model.spriteName	= "Img_Ply_charaB_" + string.Format( "{0:000}", Profile.playerData._modelNo + 1 );
			_sale_hp.text			= "HP\u3000" + UPGRADE_HP[ Profile.playerData._modelNo ];
		} else {
			SoundManager.PlaySE( "se_Cancel" );
			_after_model.gameObject.SetActive( false );
			_sale_hp.gameObject.SetActive( false );
		}
	}

	// アップグレードボタン
	public void OnUpgradeHp() {
		// The max check runs first, so a model number of 8 returns before indexing the eight-entry
		// table.
		if( Profile.playerData._modelNo >= UPGRADE_MAX || Profile.playerData._hp < UPGRADE_HP[ Profile.playerData._modelNo ] ) {
			return;
		}
		
		Profile.playerData._hp -= UPGRADE_HP[ Profile.playerData._modelNo ];
		Profile.playerData._modelNo++;
		ClassWriter.SaveFile( Profile.playerData, FileName.playerData );
		_effect.SetActive( true );
		
		// OnClickClose plays its cancel sound and hides the dialog before the upgrade sound plays.
		OnClickClose();
		SoundManager.PlaySE( "me_upgrade" );
		_player.UpgradeModel();
    }
	
	public void OnClickClose() {
		SoundManager.PlaySE( "se_Cancel" );
		this.gameObject.SetActive( false );
	}
}
