/*
 * Turns every non-null transform in an inspector-filled array on or off together, skipping empty
 * entries.
 */
using UnityEngine;

[System.Serializable]
public class HPHoder
{
    [SerializeField]
    private Transform[] _hpStates;

    public void SetActive(bool isActive)
    {
        for (int i = 0; i < _hpStates.Length; i++)
        {
            if (_hpStates[i] != null)
            {
                _hpStates[i].gameObject.SetActive(isActive);
            }
        }
    }
}
