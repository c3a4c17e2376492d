/*
 * Wraps Unity's StartCoroutine, returning the Coroutine handle for an IEnumerator routine.
 */
using System.Collections;
using UnityEngine;

namespace Assets.SyleLin.Engine.Interfaces
{
    public interface IUMDCoroutine
    {
        Coroutine StartCoroutine(IEnumerator routine);
    }
}
