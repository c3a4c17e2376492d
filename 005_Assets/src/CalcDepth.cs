/*
 * An empty Unity component: it declares no fields, methods or behaviour.
 */
using UnityEngine;

public class CalcDepth : MonoBehaviour
{
	
}
