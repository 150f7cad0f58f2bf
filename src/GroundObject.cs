using UnityEngine;

/// <summary>
/// The models that the road's obstacles, trash and effects are made from.
/// </summary>
public class GroundObject : MonoBehaviour
{
    private static GroundObject _instance = null;
    public static GroundObject instance { get { return _instance; } }

    // Indexed by MapCellType.
    public GameObject[] roadObject = null;
    public GameObject obstacleHitParticle = null;
    public GameObject trailItemObject = null;

    void Awake()
    {
        if (_instance == null) _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    // True while vacuumed trash is in flight.
    public static bool IsVacuumTrash()
    {
        return VacuumArea.instance != null && VacuumArea.instance.vacuumCount > 0;
    }
}
