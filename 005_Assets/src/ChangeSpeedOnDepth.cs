/*
 * Holds speed and height bounds for a navigation agent and, each frame, finds where its height
 * lies between them.
 */
using UnityEngine;

public class ChangeSpeedOnDepth : MonoBehaviour
{
    PolyNavAgent _agent;
    PolyNavAgent agent =>
        _agent != null ? _agent : _agent = GetComponent<PolyNavAgent>();
    
    public float maxSpeed = 5;
    public float maxY = 5;
    public float minSpeed = 1;
    public float minY;
    
    void Update ()
    {
        // The fraction is 0 at minY and 1 at maxY, clamped between them; with minY 0, maxY 5 and y
        // 2.5 it is 0.5.
        var t = Mathf.InverseLerp(minY, maxY, transform.position.y);
    }
    
}
