/*
 * The pose is captured again and the jitter restarted every time the component is enabled, and
 * Update runs the whole effect, so its length is counted in frames rather than seconds.
 */
using UnityEngine;

/// <summary>
/// Jitters the object around the pose it had when enabled, with the jitter shrinking to nothing,
/// then puts it back in that pose.
/// </summary>
public class ObjectShake : MonoBehaviour
{
    private Vector3 originPosition;
    private Quaternion originRotation;
    private float temp_shake_intensity;
    public float shake_decay = 0.002f;
    public float shake_intensity = .3f;
    private void OnEnable()
    {
        Shake();
    }
    void Update()
    {
        if (temp_shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
            // Each raw quaternion component moves by up to a fifth of the current intensity.
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.y + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.z + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.w + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f);
            // The decay is applied once per frame. With the defaults, 0.3 / 0.002 gives about 150
            // frames of shaking.
            temp_shake_intensity -= shake_decay;
            if (temp_shake_intensity <= 0)
            {
                transform.position = originPosition;
                transform.rotation = originRotation;
            }
        }
    }

    void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        temp_shake_intensity = shake_intensity;
    }
}
