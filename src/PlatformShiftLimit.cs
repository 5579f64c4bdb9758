/*
 * Limits how many times a platform can be the root of a shift, showing the shifts left as a number
 * sprite on a child object. Each shift rooted here counts one; at the limit the platform turns
 * CANTSWIPE, swaps its sprite, drops the number and disables itself.
 */
using UnityEngine;

public class PlatformShiftLimit : MonoBehaviour, IShiftListener {

	public int limit;
	public Sprite cantSwipeSprite;
	public Sprite[] numbers;

	int currentShifts;
	Platform platform;
	SpriteRenderer spriteRenderer;
	GameObject number;
	SpriteRenderer numberSpriteRenderer;




	void Awake () 
	{
		platform = GetComponent<Platform>();
		spriteRenderer = GetComponent<SpriteRenderer>();

		number = new GameObject();
		number.transform.SetParent(transform);
		number.transform.localScale = new Vector2(0.35f, 0.35f);
		numberSpriteRenderer = number.AddComponent<SpriteRenderer>();
		number.transform.localPosition = new Vector2(-0.95f, -0.055f);
		// numbers is indexed by shifts left minus one, so limit must lie between 1 and
		// numbers.Length.
		numberSpriteRenderer.sprite = numbers[limit-1];
		numberSpriteRenderer.sortingOrder = 1;
	}
	// Use this for initialization
	void Start () 
	{
		ShiftController.getInstance().AddListener(this);
	}
	

	#region IShiftListener implementation
	public void ShiftOccured()
	{
		if(ShiftController.getInstance().RootPlatform == transform) {
			currentShifts ++;
			if(limit > currentShifts) {
				// Example: limit 3 after one shift shows numbers[1], the sprite for two left.
				numberSpriteRenderer.sprite = numbers[limit-currentShifts-1];
			} else {
				SetCantSwipe();
			}
		}
	}
	#endregion

	void SetCantSwipe()
	{
		spriteRenderer.sprite = cantSwipeSprite;
		Destroy(number);
		platform.shiftState = Platform.ShiftState.CANTSWIPE;
		enabled = false;
	}

}
