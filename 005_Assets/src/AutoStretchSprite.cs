using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets the fit be previewed in the editor.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class AutoStretchSprite : MonoBehaviour {

	// If true, keep sprite's aspect ratio
	public bool KeepAspectRatio = true;
	public bool ExecuteOnUpdate = true;

	private void Start () {
		Resize(KeepAspectRatio);
	}

	private void Update()
	{
		if (ExecuteOnUpdate)
		{
			Resize(KeepAspectRatio);
			// Runs once only; set it back to true to refit after the screen size changes.
			ExecuteOnUpdate = false;
		}
	}

	private void Resize (bool keepAspect = false)
	{
	  var spr = GetComponent<SpriteRenderer>();
	  
	  // Reset first so the bounds read below are those of the unscaled sprite.
	  transform.localScale = Vector3.one;
	  
	  float width = spr.sprite.bounds.size.x;
	  float height = spr.sprite.bounds.size.y;
    
	  // Needs an orthographic main camera; e.g. size 5 on 1920x1080 gives 10 by about 17.8 world
	  // units.
	  float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
	  float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
    
	  // Initialize scale vector
	  Vector3 spriteScale = Vector3.one;
    
	  if (keepAspect)
	  {
		  // Set scale of sprite object in order to fit screen, based checking whether next step ends up with the same aspect ratio of sprite.
		  if (worldScreenWidth / width > worldScreenHeight / height)
		  {
			  spriteScale.x = worldScreenWidth / width;
			  spriteScale.y = spriteScale.x;
		  }
		  else
		  {
			  spriteScale.y = worldScreenHeight / height;
			  spriteScale.x = spriteScale.y;
		  }
	  }
	  else
	  {
		  // Stretch sprite to fill all screen without keeping aspect ratio
		  spriteScale.x = worldScreenWidth / width;
		  spriteScale.y = worldScreenHeight / height;
	  }
    
		// Final set of sprite scale on this object
		transform.localScale = spriteScale;
	}
}
