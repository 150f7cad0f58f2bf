/*
 * Holds tunable values, each kept in a private field with a default and exposed through a setter
 * that clamps to a fixed range. Most setters only store the clamped value, but the two vacuum
 * width setters, the two bloom setters and the four camera setters also push the new value into
 * the scene, so an edit shows at once. The camera setters rebuild position, rotation and field of
 * view together from ParamManager.param, so those four behave as one group. No setter checks one
 * value against another, so paired values such as min and max stay independent.
 */
using UnityEngine;

/// <summary>
/// Every tunable is a private field behind a property whose setter clamps it, plus two statics
/// named after the field: a Desc label and an Inc step, which the debug menu uses for
/// display and nudging.
/// </summary>
[System.Serializable]
public class Param
{
    /// <summary>
    /// The setter clamps to 0..1, so any assignment ends up as 0 or 1; for example, 5 stores 1 and
    /// -3 stores 0.
    /// </summary>
    int _unlockStage = 0;
    public int unlockStage
    {
        set { _unlockStage = Mathf.Clamp(value, 0, 1); }
        get { return _unlockStage; }
    }
	/// "ステージアンロック"
	public static string _unlockStageDesc = "ステージアンロック";
	public static float _unlockStageInc = 1f;
	float _baseSpeed = 26.0f;
	/// スクロール速度.km/hにするなら3.6f倍すればよい
	public float baseSpeed
	{
	    // Clamped to 10..500; assigning 600 stores 500. maxSpeed shares this range, but nothing
	    // here keeps baseSpeed at or below it.
	    set { _baseSpeed = Mathf.Clamp(value, 10f, 500f); }
	    get { return _baseSpeed; }
	}
	/// "初期速度(km/h)"
	public static string _baseSpeedDesc = "初期速度(km/h)";
	public static float _baseSpeedInc = 1f;
	/// 加速値
	float _speedupScale = 0.05f;
	public float speedupScale
	{
	    // Accepts 0 up to 100.9, so zero acceleration can be stored; with an Inc of 0.01 the
	    // default 0.05 sits five steps above the floor.
	    set { _speedupScale = Mathf.Clamp(value, 0.000f, 100.900f); }
	    get { return _speedupScale; }
	}
	/// "加速"
	public static string _speedupScaleDesc = "加速";
	public static float _speedupScaleInc = 0.01f;
	/// 最大スクロール速度		
	float _maxSpeed = 60.0f;
	public float maxSpeed
	{
	    set { _maxSpeed = Mathf.Clamp(value, 10f, 500f); }
	    get { return _maxSpeed; }
	}
	/// "最大速度"
	public static string _maxSpeedDesc = "最大速度";
	/// <summary>
	/// The step here is 0.05 while baseSpeed, with the same 10..500 range, moves by 1, so one nudge
	/// from 60 gives 60.05.
	/// </summary>
	public static float _maxSpeedInc = 0.05f;
	/// スライディング時間
	float _slidingTime = 2.0f;
	public float slidingTime
	{
	    // Both time values share the 0.1..10 range and a 0.1 step, so from the default 2.0 it
	    // takes 19 steps down to reach the floor.
	    set { _slidingTime = Mathf.Clamp(value, 0.1f, 10f); }
	    get { return _slidingTime; }
	}
	/// "低空飛行時間(秒)"
	public static string _slidingTimeDesc = "低空飛行時間(秒)";
	public static float _slidingTimeInc = 0.1f;
	/// ジャンプ時間
	float _jumpTime = 1f;
	public float jumpTime
	{
	    set { _jumpTime = Mathf.Clamp(value, 0.1f, 10f); }
	    get { return _jumpTime; }
	}
	/// "ジャンプ開始〜着地までの時間(秒)"
	public static string _jumpTimeDesc = "ジャンプ開始〜着地までの時間(秒)";
	public static float _jumpTimeInc = 0.1f;
	/// バキュームパワーがMAXの時一度に吸い取ることができる数
	int _vacuumPowerMax = 10;
	public int vacuumPowerMax
	{
	    // Max and min counts are clamped separately to 1..100, and neither setter compares the
	    // two.
	    set { _vacuumPowerMax = Mathf.Clamp(value, 1, 100); }
	    get { return _vacuumPowerMax; }
	}
	/// "バキュームパワーMAX時の一度に吸い取れる数"
	public static string _vacuumPowerMaxDesc = "バキュームパワーMAX時の一度に吸い取れる数";
	public static float _vacuumPowerMaxInc = 1f;
	/// バキュームパワーが最低の時一度に吸い取ることができる数
	int _vacuumPowerMin = 1;
	public int vacuumPowerMin
	{
	    set { _vacuumPowerMin = Mathf.Clamp(value, 1, 100); }
	    get { return _vacuumPowerMin; }
	}
	/// "バキュームパワー最低時の一度に吸い取れる数"
	public static string _vacuumPowerMinDesc = "バキュームパワー最低時の一度に吸い取れる数";
	public static float _vacuumPowerMinInc = 1f;
	/// バキュームパワーがMAXの時の横の範囲
	float _vacuumPowerMaxWidth = 2.92f;
	public float vacuumPowerMaxWidth
	{
	    set
	    {
			// The value is clamped before the preview is drawn, so the drawn line always matches
			// the stored width.
			_vacuumPowerMaxWidth = Mathf.Clamp(value, 0.1f, 50.0f);
			// The preview is drawn only while the debug menu is alive; VacuumArea.instance must
			// exist then, and a LineRenderer is added on first use and reused after that.
			if(DebugMenuBase.isAlive) {
				var lineRenderer = VacuumArea.instance.gameObject.GetComponent<LineRenderer>();
				if(lineRenderer == null) { lineRenderer = VacuumArea.instance.gameObject.AddComponent<LineRenderer>(); }
				lineRenderer.enabled = true;
	       		// The preview is a straight line from (0,0,1) to (0,0,14), with only its width
	       		// tracking this value.
	       		lineRenderer.SetPosition(0, new Vector3(0, 0, 1));
	       		lineRenderer.SetPosition(1, new Vector3(0, 0, 14));
	       		lineRenderer.SetWidth(0.2f + _vacuumPowerMaxWidth, 0.2f + _vacuumPowerMaxWidth);
			}
	    }
	    get { return _vacuumPowerMaxWidth; }
	}
	/// "バキュームパワーMAX時の横範囲"
	public static string _vacuumPowerMaxWidthDesc = "バキュームパワーMAX時の横範囲";
	public static float _vacuumPowerMaxWidthInc = 0.1f;
	/// バキュームパワーが最低の時の横の範囲
	float _vacuumPowerMinWidth = 2.92f;
	public float vacuumPowerMinWidth
	{
	    set
	    {
			// This shares the same LineRenderer as vacuumPowerMaxWidth, so the line shows
			// whichever width was set last.
			_vacuumPowerMinWidth = Mathf.Clamp(value, 0.1f, 50.0f);
			if(DebugMenuBase.isAlive) {
				var lineRenderer = VacuumArea.instance.gameObject.GetComponent<LineRenderer>();
				if(lineRenderer == null) { lineRenderer = VacuumArea.instance.gameObject.AddComponent<LineRenderer>(); }
				lineRenderer.enabled = true;
	       		lineRenderer.SetPosition(0, new Vector3(0, 0, 1));
	       		lineRenderer.SetPosition(1, new Vector3(0, 0, 14));
	       		lineRenderer.SetWidth(0.2f + _vacuumPowerMinWidth, 0.2f + _vacuumPowerMinWidth);
			}
	    }
	    get { return _vacuumPowerMinWidth; }
	}
	/// "バキュームパワー最低時の横範囲"
	public static string _vacuumPowerMinWidthDesc = "バキュームパワー最低時の横範囲";
	public static float _vacuumPowerMinWidthInc = 0.1f;
	/// バキュームパワーが1秒間で減る量
	int _vacuumPowerDown = 1;
	public int vacuumPowerDown
	{
	    // Clamped to at least 1, so this per-second decrease can never be zero or negative.
	    set { _vacuumPowerDown = Mathf.Clamp(value, 1, 100); }
	    get { return _vacuumPowerDown; }
	}
	/// "バキュームパワーの1秒間に減る量"
	public static string _vacuumPowerDownDesc = "バキュームパワーの1秒間に減る量";
	public static float _vacuumPowerDownInc = 1f;
	int _startDropDistance = 20;
	public int startDropDistance
	{
	    // Range 0..100 with an Inc of 10, so nudging from 20 moves through 30, 40 and onward up to
	    // 100.
	    set { _startDropDistance = Mathf.Clamp(value, 0, 100); }
	    get { return _startDropDistance; }
	}
	/// "開始直後のゴミの位置"
	public static string _startDropDistanceDesc = "開始直後のゴミの位置";
	public static float _startDropDistanceInc = 10f;
	///ゴミが出現する間隔
	float _interval = 7.0f;
	public float interval
	{
	    // Clamped to 1..40; stepping by 0.5 from 7.0 reaches the 1.0 floor after 12 steps.
	    set { _interval = Mathf.Clamp(value, 1f, 40f); }
	    get { return _interval; }
	}
	/// "ゴミ出現間隔"
	public static string _intervalDesc = "ゴミ出現間隔";
	public static float _intervalInc = 0.5f;
	/// ゴミが複数レーン配置される確率
	int _trashLaneRatio = 50;
	public int trashLaneRatio
	{
	    // Stored as a whole number from 0 to 100 and nudged by 5, so from 50 it takes ten steps to
	    // reach either end.
	    set { _trashLaneRatio = Mathf.Clamp(value, 0, 100); }
	    get { return _trashLaneRatio; }
	}
	/// "複数レーンにゴミが出る確率"
	public static string _trashLaneRatioDesc = "複数レーンにゴミが出る確率";
	public static float _trashLaneRatioInc = 5f;
	/// ゴミを配置する際に何個置くか
	int _trashSetSum = 20;
	public int trashSetSum
	{
	    // Clamped to 1..100, so assigning 0 still stores 1.
	    set { _trashSetSum = Mathf.Clamp(value, 1, 100); }
	    get { return _trashSetSum; }
	}
	/// "ゴミを配置する際に置く個数"
	public static string _trashSetSumDesc = "ゴミを配置する際に置く個数";
	public static float _trashSetSumInc = 1f;
	/// HPの出現確率
	int _hpRatio = 50;
	public int hpRatio
	{
	    // Same 0..100 range and step of 5 as trashLaneRatio, and the same default of 50.
	    set { _hpRatio = Mathf.Clamp(value, 0, 100); }
	    get { return _hpRatio; }
	}
	/// "HPの出現確率"
	public static string _hpRatioDesc = "HPの出現確率";
	public static float _hpRatioInc = 5f;
	/// マップエディタの配置間隔
	float _mapPartsInterval = 3.0f;
	public float mapPartsInterval
	{
	    // Unlike interval, the floor here is 0, so a zero spacing can be stored.
	    set { _mapPartsInterval = Mathf.Clamp(value, 0f, 100f); }
	    get { return _mapPartsInterval; }
	}
	/// "マップエディタの配置間隔"
	public static string _mapPartsIntervalDesc = "マップエディタの配置間隔";
	public static float _mapPartsIntervalInc = 0.1f;
	/// プレイヤのアニメーションに対する速度変化比
	float _playerAnimationSpeed = 30;
	public float playerAnimationSpeed
	{
	    // playerAnimationSpeed is clamped to 1..100 and playerAnimationScale to 0..10; neither
	    // setter reads the other.
	    set { _playerAnimationSpeed = Mathf.Clamp(value, 1f, 100f); }
	    get { return _playerAnimationSpeed; }
	}
	/// "プレイヤのアニメーションに対する速度変化比"
	public static string _playerAnimationSpeedDesc = "プレイヤのアニメーションに対する速度変化比";
	public static float _playerAnimationSpeedInc = 1f;
	/// プレイヤのアニメーションに対する速度変化比に対する係数
	float _playerAnimationScale = 3;
	public float playerAnimationScale
	{
	    set { _playerAnimationScale = Mathf.Clamp(value, 0f, 10f); }
	    get { return _playerAnimationScale; }
	}
	/// "プレイヤのアニメーションに対する速度変化比に対する係数"
	public static string _playerAnimationScaleDesc = "プレイヤのアニメーションに対する速度変化比に対する係数";
	public static float _playerAnimationScaleInc = 0.1f;
	/// 車が前から高速で突っ込んでくるスピード
	float _carRunSpeed = 0.25f;
	public float carRunSpeed
	{
	    // Clamped to 0..10 and nudged by 0.01, so from 0.25 it takes 25 steps to reach 0.
	    set { _carRunSpeed = Mathf.Clamp(value, 0f, 10f); }
	    get { return _carRunSpeed; }
	}
	/// "突っ込んで来る車のスピード"
	public static string _carRunSpeedDesc = "突っ込んで来る車のスピード";
	public static float _carRunSpeedInc = 0.01f;
	/// ★3に成る値
	int _starRatio3 = 90;
	public int starRatio3
	{
	    // The three star thresholds default to 90, 50 and 20, and each is clamped to 0..100 on its
	    // own; the setters do not keep starRatio3 at or above starRatio2, or starRatio2 at or
	    // above starRatio1.
	    set { _starRatio3 = Mathf.Clamp(value, 0, 100); }
	    get { return _starRatio3; }
	}
	/// "★3になる達成率"
	public static string _starRatio3Desc = "★3になる達成率";
	public static float _starRatio3Inc = 1f;
	/// ★2に成る値
	int _starRatio2 = 50;
	public int starRatio2
	{
	    set { _starRatio2 = Mathf.Clamp(value, 0, 100); }
	    get { return _starRatio2; }
	}
	/// "★2になる達成率"
	public static string _starRatio2Desc = "★2になる達成率";
	public static float _starRatio2Inc = 1f;
	/// ★1に成る値
	int _starRatio1 = 20;
	public int starRatio1
	{
	    set { _starRatio1 = Mathf.Clamp(value, 0, 100); }
	    get { return _starRatio1; }
	}
	/// "★1になる達成率"
	public static string _starRatio1Desc = "★1になる達成率";
	public static float _starRatio1Inc = 1f;
	/// この数値以上吸引した時に汚染値を減らし世界を優しくする
	int _vacuumPollutionNum = 40;
	public int vacuumPollutionNum
	{
	    // vacuumPollutionNum and vacuumPollutionParam both have a floor of 1, so neither a zero
	    // threshold nor a zero reduction can be stored.
	    set { _vacuumPollutionNum = Mathf.Clamp(value, 1, 100); }
	    get { return _vacuumPollutionNum; }
	}
	/// "汚染度を減らす為の一定吸引数"
	public static string _vacuumPollutionNumDesc = "汚染度を減らす為の一定吸引数";
	public static float _vacuumPollutionNumInc = 1f;
	/// 一定値以上吸引したら汚染度を減らす。値の分だけ減らす。
	int _vacuumPollutionParam = 5;
	public int vacuumPollutionParam
	{
	    set { _vacuumPollutionParam = Mathf.Clamp(value, 1, 100); }
	    get { return _vacuumPollutionParam; }
	}
	/// "汚染度を減らす一定値"
	public static string _vacuumPollutionParamDesc = "汚染度を減らす一定値";
	public static float _vacuumPollutionParamInc = 1f;
	/// 汚染度段階1（最大汚染状態）の割合	
	int _pollutionParam1 = 80;
	public int pollutionParam1
	{
	    // The two pollution stage values default to 80 and 50; each is clamped to 1..100 alone,
	    // with no ordering enforced between them.
	    set { _pollutionParam1 = Mathf.Clamp(value, 1, 100); }
	    get { return _pollutionParam1; }
	}
	/// "汚染度段階1(最大汚染状態)の割合"
	public static string _pollutionParam1Desc = "汚染度段階1(最大汚染状態)の割合";
	public static float _pollutionParam1Inc = 1f;
	/// 汚染度段階2（中汚染状態）の割合
	int _pollutionParam2 = 50;
	public int pollutionParam2
	{
	    set { _pollutionParam2 = Mathf.Clamp(value, 1, 100); }
	    get { return _pollutionParam2; }
	}
	/// "汚染度段階2(中汚染状態)の割合"
	public static string _pollutionParam2Desc = "汚染度段階2(中汚染状態)の割合";
	public static float _pollutionParam2Inc = 1f;
	/// このパラメータ×その意ワールドでの段階で既定のメーター進む毎にスコアを加算する
	int _scoreDistance = 10;
	public int scoreDistance
	{
	    // The floor of 1 keeps this distance from ever being zero.
	    set { _scoreDistance = Mathf.Clamp(value, 1, 100); }
	    get { return _scoreDistance; }
	}
	/// "スコアが1加算される距離"
	public static string _scoreDistanceDesc = "スコアが1加算される距離";
	public static float _scoreDistanceInc = 1f;
	/// 建物の色が何回変化するか
	int _buildingColorChangeNum = 5;
	public int buildingColorChangeNum
	{
	    // Clamped to 1..100, so at least one color change is always stored.
	    set { _buildingColorChangeNum = Mathf.Clamp(value, 1, 100); }
	    get { return _buildingColorChangeNum; }
	}
	/// "建物の色が変化する回数"
	public static string _buildingColorChangeNumDesc = "建物の色が変化する回数";
	public static float _buildingColorChangeNumInc = 1f;
	/// ブルーム効果の光量
	float _bloomIntensity = 1.22f;
	public float bloomIntensity
	{
	    set
	    {
			// The value is stored even when no WorldCamera object is found; it reaches the scene
			// only if that object and its BloomOptimized component both exist.
			_bloomIntensity = Mathf.Clamp(value, 0, 2.5f);
			// The camera is looked up by name on every assignment, so no reference is kept between
			// calls.
			Util.GameObjectAccessor<CameraController> o = new Util.GameObjectAccessor<CameraController>("WorldCamera");
			if (o.obj != null) {
				UnityStandardAssets.ImageEffects.BloomOptimized bloom = o.mono.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
				if (bloom != null) {
					bloom.intensity = _bloomIntensity;
				}
			}
	    }
	    get { return _bloomIntensity; }
	}
	/// "ブルーム効果の光の強さ"
	public static string _bloomIntensityDesc = "ブルーム効果の光の強さ";
	public static float _bloomIntensityInc = 0.1f;
	/// ブルーム効果の広がり
	float _bloomSize = 1f;
	public float bloomSize
	{
	    set
	    {
			// Clamped to 0..5.5, and the value is written to BloomOptimized.blurSize.
			_bloomSize = Mathf.Clamp(value, 0, 5.5f);
			Util.GameObjectAccessor<CameraController> o = new Util.GameObjectAccessor<CameraController>("WorldCamera");
			if (o.obj != null) {
				UnityStandardAssets.ImageEffects.BloomOptimized bloom = o.mono.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
				if (bloom != null) {
					bloom.blurSize = _bloomSize;
				}
			}
	    }
	    get { return _bloomSize; }
	}
	/// "ブルーム効果の光の広がり"
	public static string _bloomSizeDesc = "ブルーム効果の光の広がり";
	public static float _bloomSizeInc = 0.1f;
	/// 広告の出現頻度
	int _advertisingCount = 3;
	public int advertisingCount
	{
	    // Floor of 1 with an Inc of 1, so assigning 0 stores 1.
	    set { _advertisingCount = Mathf.Clamp(value, 1, 100); }
	    get { return _advertisingCount; }
	}
	/// "広告の出現頻度"
	public static string _advertisingCountDesc = "広告の出現頻度";
	public static float _advertisingCountInc = 1f;
	/// <summary>
	/// The field has no initializer, so it starts at 0; the 1..1000000000 clamp applies only once a
	/// value is assigned through the setter. The same holds for upgradePrice3 to upgradePrice8.
	/// </summary>
	int _upgradePrice2;
	public int upgradePrice2
	{
	    set
	    {
			_upgradePrice2 = Mathf.Clamp(value, 1, 1000000000);
	    }
	    get { return _upgradePrice2; }
	}
	/// "アップグレードの1回目の必要HP"
	public static string _upgradePrice2Desc = "アップグレードの1回目の必要HP";
	/// <summary>
	/// The step grows with the price tier: 10 for prices 2 and 3, 100 for prices 4 to 6, and 1000
	/// for prices 7 and 8.
	/// </summary>
	public static float _upgradePrice2Inc = 10f;
	int _upgradePrice3;
	public int upgradePrice3
	{
	    set
	    {
			_upgradePrice3 = Mathf.Clamp(value, 1, 1000000000);
	    }
	    get { return _upgradePrice3; }
	}
	/// "アップグレードの2回目の必要HP"
	public static string _upgradePrice3Desc = "アップグレードの2回目の必要HP";
	public static float _upgradePrice3Inc = 10f;
	int _upgradePrice4;
	public int upgradePrice4
	{
	    set
	    {
			_upgradePrice4 = Mathf.Clamp(value, 1, 1000000000);
	    }
	    get { return _upgradePrice4; }
	}
	/// "アップグレードの3回目の必要HP"
	public static string _upgradePrice4Desc = "アップグレードの3回目の必要HP";
	public static float _upgradePrice4Inc = 100f;
	int _upgradePrice5;
	public int upgradePrice5
	{
	    set
	    {
			_upgradePrice5 = Mathf.Clamp(value, 1, 1000000000);
	    }
	    get { return _upgradePrice5; }
	}
	/// "アップグレードの4回目の必要HP"
	public static string _upgradePrice5Desc = "アップグレードの4回目の必要HP";
	public static float _upgradePrice5Inc = 100f;
	int _upgradePrice6;
	public int upgradePrice6
	{
	    set
	    {
			_upgradePrice6 = Mathf.Clamp(value, 1, 1000000000);
	    }
	    get { return _upgradePrice6; }
	}
	/// "アップグレードの5回目の必要HP"
	public static string _upgradePrice6Desc = "アップグレードの5回目の必要HP";
	public static float _upgradePrice6Inc = 100f;
	int _upgradePrice7;
	public int upgradePrice7
	{
	    set
	    {
			_upgradePrice7 = Mathf.Clamp(value, 1, 1000000000);
	    }
	    get { return _upgradePrice7; }
	}
	/// "アップグレードの6回目の必要HP"
	public static string _upgradePrice7Desc = "アップグレードの6回目の必要HP";
	public static float _upgradePrice7Inc = 1000f;
	int _upgradePrice8;
	public int upgradePrice8
	{
	    set
	    {
			_upgradePrice8 = Mathf.Clamp(value, 1, 1000000000);
	    }
	    get { return _upgradePrice8; }
	}
	/// "アップグレードの7回目の必要HP"
	public static string _upgradePrice8Desc = "アップグレードの7回目の必要HP";
	public static float _upgradePrice8Inc = 1000f;
	float _cameraPositonY = 5.63f;
	///上下
	public float cameraPositonY
	{
	    set
	    {
			// After clamping, the setter reapplies position, rotation and field of view together
			// and passes 0f as the second argument of each call. The other three camera setters do
			// exactly the same.
			_cameraPositonY = Mathf.Clamp(value, -100, 100);
			
			Util.GameObjectAccessor<CameraController> o = new Util.GameObjectAccessor<CameraController>("WorldCamera");
			if(o.obj != null) {
				// Position is built as (0, cameraPositonY, cameraPositonZ), so the defaults give
				// (0, 5.63, -8.11).
				o.mono.SetPosition(new Vector3(0f, ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ), 0f);
				// Only the X angle is used, so the defaults give a 14.68 degree tilt about X with
				// no yaw or roll.
				o.mono.SetRotation(Quaternion.Euler(ParamManager.param.cameraRotationX, 0f, 0f), 0f);
				o.mono.SetFieldOfView(ParamManager.param.fieldOfView, 0f);
			}
	    }
	    get { return _cameraPositonY; }
	}
	/// "カメラ上下移動"
	public static string _cameraPositonYDesc = "カメラ上下移動";
	public static float _cameraPositonYInc = 0.1f;
	float _cameraPositonZ = -8.11f;
	///奥行
	public float cameraPositonZ
	{
	    set
	    {
			_cameraPositonZ = Mathf.Clamp(value, -100, 100);
			
			Util.GameObjectAccessor<CameraController> o = new Util.GameObjectAccessor<CameraController>("WorldCamera");
			if(o.obj != null) {
				o.mono.SetPosition(new Vector3(0f, ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ), 0f);
				o.mono.SetRotation(Quaternion.Euler(ParamManager.param.cameraRotationX, 0f, 0f), 0f);
				o.mono.SetFieldOfView(ParamManager.param.fieldOfView, 0f);
			}
	    }
	    get { return _cameraPositonZ; }
	}
	/// "カメラ奥行"
	public static string _cameraPositonZDesc = "カメラ奥行";
	public static float _cameraPositonZInc = 0.1f;
	float _cameraRotationX = 14.68f;
	///カメラのワールドに対してのX軸回転
	public float cameraRotationX
	{
	    set
	    {
			// Clamped to -100..100 before being used as an Euler angle in degrees.
			_cameraRotationX = Mathf.Clamp(value, -100, 100);
			
			Util.GameObjectAccessor<CameraController> o = new Util.GameObjectAccessor<CameraController>("WorldCamera");
			if(o.obj != null) {
				o.mono.SetPosition(new Vector3(0f, ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ), 0f);
				o.mono.SetRotation(Quaternion.Euler(ParamManager.param.cameraRotationX, 0f, 0f), 0f);
				o.mono.SetFieldOfView(ParamManager.param.fieldOfView, 0f);
			}
	    }
	    get { return _cameraRotationX; }
	}
	/// "カメラ上下回転"
	public static string _cameraRotationXDesc = "カメラ上下回転";
	public static float _cameraRotationXInc = 0.1f;
	int _fieldOfView = 44;
	public int fieldOfView
	{
	    set
	    {
			// The 1..179 range keeps the angle within what a camera field of view can take;
			// because the value is an int, each nudge moves one whole degree.
			_fieldOfView = Mathf.Clamp(value, 1, 179);
			
			Util.GameObjectAccessor<CameraController> o = new Util.GameObjectAccessor<CameraController>("WorldCamera");
			if(o.obj != null) {
				o.mono.SetPosition(new Vector3(0f, ParamManager.param.cameraPositonY, ParamManager.param.cameraPositonZ), 0f);
				o.mono.SetRotation(Quaternion.Euler(ParamManager.param.cameraRotationX, 0f, 0f), 0f);
				o.mono.SetFieldOfView(ParamManager.param.fieldOfView, 0f);
			}
	    }
	    get { return _fieldOfView; }
	}
	/// "カメラビューの角度"
	public static string _fieldOfViewDesc = "カメラビューの角度";
	public static float _fieldOfViewInc = 1f;
	/// <summary>
	/// Hides the preview line drawn by the width setters but leaves the component attached, so a
	/// later width change turns it back on.
	/// </summary>
	void del_vacuum_width_maker() {
		var lineRenderer = VacuumArea.instance.gameObject.GetComponent<LineRenderer>();
		lineRenderer.enabled = false;
	}
}
