/*
 * Spins the object by Direct, in degrees per second, every frame.
 */
using UnityEngine;

public class BeamRotationController : MonoBehaviour
{
    public Vector3 Direct = Vector3.forward;
    private void Update()
    {
        transform.Rotate(Direct * Time.deltaTime);
    }
}
