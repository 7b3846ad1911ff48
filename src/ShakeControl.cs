/*
 * Detects a shake by comparing the current acceleration with a slowly following average. Other
 * code must call CheckShake once per frame after Start has run; each call sets _checkShake for
 * that frame.
 */
using UnityEngine;

public class ShakeControl : MonoBehaviour
{
    public static ShakeControl Instance { get; set; }
    private float accelerometerUpdateInterval = 1.0f / 60.0f;
    private float lowPassKernelWidthInSeconds = 1.0f;
    private float shakeDetectionThreshold = 2.0f;

    private float lowPassFilterFactor;
    private Vector3 lowPassValue;
    [HideInInspector]
    public bool _checkShake;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void Start()
    {
        // One sixtieth divided by one second gives about 0.0167, so each call moves the average
        // about 1.7% of the way. The average therefore tracks gravity and steady tilt, not quick
        // jolts.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        // Squared once so it can be compared with sqrMagnitude without a square root: 2 becomes 4.
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;

    }

    public void CheckShake()
    {
        Vector3 acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        Vector3 deltaAcceleration = acceleration - lowPassValue;
        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        {
            _checkShake = true;
        }
        else
        {
            _checkShake = false;
        }
    }
}
