/*
 * Declares one parameterless call that implementers use to reattach their M3 button.
 */
using UnityEngine;

public interface IM3ButtonsAttacher
{
	void ReAttachM3Button();
}
