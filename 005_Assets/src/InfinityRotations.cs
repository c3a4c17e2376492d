/*
 * Spins the object continuously about its local Z axis by _speed degrees per second, scaled by
 * frame time.
 */
using UnityEngine;

public class InfinityRotations : MonoBehaviour
{
    [SerializeField]
    [Header("The more the faster")]
    private float _speed = 1f;

    private void Update()
    {
        transform.Rotate(0, 0, _speed * Time.deltaTime);
    }
}
