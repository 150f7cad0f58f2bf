/*
 * Holds one boss row, built from a string list whose positions follow ListIndex: id, model id, hp,
 * level strengthening and revive seconds.
 */
using System.Collections.Generic;

public class BossDataBase
{
    enum ListIndex
    {
        ID,
        MODEL_ID,
        HP ,
        LEVEL_STRENGTHENING,
        REVIVE_SEC
    }

	public int id;
	public int modelId;
	public int hp;
	public float levelStrengthening;
    public int bossReviveSec;

    /// <summary>
    /// The list needs at least five entries, or the List indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public BossDataBase( List<string> list )
    {
        id = Util.ToInt( list[(int)ListIndex.ID] );
        modelId = Util.ToInt( list[(int)ListIndex.MODEL_ID] );
        hp = Util.ToInt( list[(int)ListIndex.HP] );
        levelStrengthening = Util.ToFloat( list[(int)ListIndex.LEVEL_STRENGTHENING] );
        bossReviveSec = Util.ToInt( list[(int)ListIndex.REVIVE_SEC] );
    }


    public override string ToString()
    {
        // Only the revive seconds appear in the text.
        return string.Format( "[BossDataBase] bossReviveSec:{0}", bossReviveSec.ToString() );
    }
};
