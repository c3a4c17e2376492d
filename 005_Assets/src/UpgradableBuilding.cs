/*
 * Shows a building's level as a sprite: UpdateLevel only stores a level, SetLevel shows one
 * immediately, and ResetLevel shows the stored one. Levels past the last sprite leave it
 * unchanged.
 */
using UnityEngine;

public class UpgradableBuilding : MonoBehaviour, IUpgradableBuilding
{
	private int _level;
	
	public EventSources source;
	[SerializeField] private Sprite[] sprites;
	
	public EventSources GetEventSource()
	{
		return source;
	}

	public void UpdateLevel(int level)
	{
		_level = level;
	}

	public void SetLevel(int level)
	{
		if (level < sprites.Length)
		{
			var spriteRenderer = GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = sprites[level];
		}
	}

	public void ResetLevel()
	{
		SetLevel(_level);
	}
}
