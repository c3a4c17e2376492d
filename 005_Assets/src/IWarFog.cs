/*
 * A Unity component whose Start and Update hooks are empty, so it does no work.
 */
using Common;
using UnityEngine;

public class IWarFog : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
