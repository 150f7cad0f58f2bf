/*
 * Follows the player's x and z each frame and sizes its box from the vacuum power. While play runs
 * and the game is not over, it drains that power over playing time. Trash that enters is accepted
 * only while the count in flight is under the limit the power allows, and VacuumEnd frees a slot
 * again.
 */
using UnityEngine;

/// <summary>
/// Trigger box in front of the player that vacuums trash; its width and how many trash can fly at
/// once follow the vacuum power, which falls while playing.
/// </summary>
public class VacuumArea : MonoBehaviour
{
    private static VacuumArea _instance = null;
    public static VacuumArea instance { get { return _instance; } }

    private BoxCollider _box = null;
    private int _vacuum_count = 0;

    // Trash in flight.
    public int vacuumCount { get { return _vacuum_count; } }

    void Awake()
    {
        // The first instance stays registered, and a later one does not replace it.
        if (_instance == null) _instance = this;
        _box = GetComponent<BoxCollider>();
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    void Update()
    {
        if (Player.instance != null)
        {
            Vector3 pos = transform.position;
            pos.x = Player.instance.transform.position.x;
            pos.z = Player.instance.transform.position.z;
            transform.position = pos;
        }
        Vector3 size = _box.size;
        // Mathf.Lerp clamps the rate to 0..1. Example: power 50 gives rate 0.5, so the width lies
        // midway between the minimum and the maximum.
        size.x = Mathf.Lerp(ParamManager.param.vacuumPowerMinWidth, ParamManager.param.vacuumPowerMaxWidth, power_rate());
        _box.size = size;

        if (GameManager.isPlayStart && GameManager.isGameOver == GameManager.GameOverType.None)
        {
            float power = Profile.tempData.vacuumPower - ParamManager.param.vacuumPowerDown * AppTime.deltaTime[(int)AppTime.Type.Playing];
            // The clamp keeps the power from going below 0, where the width and the trash limit
            // reach their minimums.
            Profile.tempData.vacuumPower = Mathf.Max(0f, power);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Trash trash = other.GetComponent<Trash>();
        if (trash == null || trash.isThrow) return;
        // The cast truncates. Example: with a minimum of 1, a maximum of 4 and a rate of 0.5, Lerp
        // gives 2.5, which allows 2 pieces.
        int allowed = (int)Mathf.Lerp(ParamManager.param.vacuumPowerMin, ParamManager.param.vacuumPowerMax, power_rate());
        if (_vacuum_count >= allowed) return;

        _vacuum_count++;
        // Thrown trash is skipped by the check above, so each piece is counted once.
        trash.isThrow = true;
        trash.SetVacuumInit();
        Player.instance.PlayAnimeSuction();
    }

    public void VacuumEnd()
    {
        // The guard keeps the count from going below zero when calls outnumber accepted trash.
        if (_vacuum_count > 0) _vacuum_count--;
    }

    private float power_rate()
    {
        return Profile.tempData.vacuumPower / 100f;
    }
}
