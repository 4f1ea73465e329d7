/*
 * Moves a coin in a straight line at Speed units per second until it leaves a Monster-tagged
 * collider, where it stops.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class RandomCoin : MonoBehaviour
{
    public float Speed = 2;
    public Vector3 Direct = Vector3.right;

    public void Init(float angle)
    {
        transform.eulerAngles = new Vector3(0, 0, angle - 90);

        // Example: angle 90 gives direction (0, 1) and a z rotation of 0.
        angle *= Mathf.Deg2Rad;
        Direct = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
    }
    private void Update()
    {
        transform.position += Direct * Time.deltaTime * Speed;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag(Config.Monster))
        {
            Speed = 0;
        }
    }

}
