/*
 * Serializable save state for one stage, linked to a StageDataBase master row. The master is not
 * serialized, so after loading it has to be set again through SetMaster before any getter that
 * reads it. The map parts, pollution-down parameter and scene name getters take the pollution
 * stage from Profile.tempData and pick from the master's arrays, with index 0 for MAX, 1 for
 * MIDDLE and 2 for MIN. Any other stage value logs an error and falls back to the MAX entry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageData
{

	public int stageNo = 0 ;

	public bool isLock = true ;

    //! @brief 累計吸い込み回数
    public int totalVacuumCount;

    //! @brief ボス復活残り時間
    public long bossRevivalRestTime;

    /// <summary>
    /// The attribute applies to the master field below despite the blank line.
    /// </summary>
    [System.NonSerialized]

    public StageDataBase master = null;
    /// <summary>
    /// MIN, MIDDLE and MAX take the values 1, 2 and 3; the int pollution stage is cast to this
    /// enum.
    /// </summary>
    public enum PollutionStage
    {
        None = 0,
        MIN,
        MIDDLE,
        MAX,
    }


    /// <summary>
    /// Starts at 100; isBossAppear needs it below 30.
    /// </summary>
    public float airPollution = 100.0f;
    public string airPollutionText
    {
        get
        {
            // One decimal place, so 100 gives "100.0" and 7.5 gives "7.5".
            return string.Format("{0:f1}", airPollution);
        }
    }

    public StageData( StageDataBase master )
    {
        this.master = master ;

        // isLock is copied from master.locked only here; SetMaster does not refresh it.
        this.isLock = master.locked;
    }

    public bool isBossAppear
    {
        get
        {
            // 処理確認のため、マジックナンバー を利用しております
            return (airPollution < 30) && isBossAvailable;
        }
    }

    public bool isBossAvailable
    {
        get
        {
            // Zero or less means the revival time has been reached, e.g. revival time 1000 and
            // current time 1005 give rest -5, so the boss is available.
            long rest = bossRevivalRestTime - Util.UnixTime();
            return (0 >= rest);
        }
    }

    public int[] currentMapPartsNo
    {
        get
        {
            // The stage comes from the shared Profile.tempData, not from this object's
            // airPollution.
            PollutionStage poll_stage = (PollutionStage)Profile.tempData.pollutionStage;

            if (poll_stage == PollutionStage.MAX)
            {
                return master.mapPartsPollutionMaxNo;
            }
            else if (poll_stage == PollutionStage.MIDDLE)
            {
                return master.mapPartsPollutionMidNo;
            }
            else if (poll_stage == PollutionStage.MIN)
            {
                return master.mapPartsPollutionMinNo;
            }

            Debug.LogError("Pollution Stage Error!. return max..");
            return master.mapPartsPollutionMaxNo;
        }
    }

    public int mapDownPollution
    {
        get
        {
            PollutionStage poll_stage = (PollutionStage)Profile.tempData.pollutionStage;

            if (poll_stage == PollutionStage.MAX)
            {
                // The parameter array needs at least three entries, ordered MAX, MIDDLE, MIN,
                // which is the reverse of the enum order.
                return master.mapDownPollutionParam[0];
            }
            else if (poll_stage == PollutionStage.MIDDLE)
            {
                return master.mapDownPollutionParam[1];
            }
            else if (poll_stage == PollutionStage.MIN)
            {
                return master.mapDownPollutionParam[2];
            }

            Debug.LogError("Pollution Stage Error!. return max..");
            return master.mapDownPollutionParam[0];
        }
    }

    public string mapSceneName
    {
        get
        {
            PollutionStage poll_stage = (PollutionStage)Profile.tempData.pollutionStage;

            if (poll_stage == PollutionStage.MAX)
            {
                return master.mapSceneName[0];
            }
            else if (poll_stage == PollutionStage.MIDDLE)
            {
                return master.mapSceneName[1];
            }
            else if (poll_stage == PollutionStage.MIN)
            {
                return master.mapSceneName[2];
            }

            Debug.LogError("Pollution Stage Error!. return max..");
            return master.mapSceneName[0];
        }
    }

    public void SetMaster( StageDataBase master )
	{
		this.master = master ;
	}

	/// <summary>
	/// Linear search that returns the first entry matching both world and stage, or null. Every
	/// entry it reaches must have its master set.
	/// </summary>
	public static StageData FindStageDataBase( List<StageData> stage_datas , int w , int s )
	{
		for( int i = 0 ; i < stage_datas.Count ; i++ )
		{
			if( ( stage_datas[i].master.world == w ) && ( stage_datas[i].master.stage == s ) )
			{
				return stage_datas[i] ;
			}
		}
	
		return null ;
	}
}
