/*
 * Moves the player horizontally from a static input set by SetHorizontalInput, flipping the scale
 * to face the input direction and driving the run animation; while a shift is moving, input is
 * ignored.
 */
using UnityEngine;

public class Player : MovingObject
{
	private static int horizontalInput = 0;

	Animator anim;
	HashIDs hash;

	public float playerSpeed = 6f;
	bool facingRight = true;

	void Awake()
	{
		anim = GetComponent<Animator>();
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();

	}
	void Start()
	{
		transform.localScale = new Vector2(0.1024689f, 0.1072459f);
	}
	
	void FixedUpdate()
	{

		if(!ShiftController.getInstance().IsMoving) {
			if( (horizontalInput > 0 && !facingRight) || (horizontalInput < 0 && facingRight)) {
				Flip();
			}

			if(horizontalInput != 0) {
				Move(horizontalInput);
				anim.SetBool(hash.playerRun, true);
			} else {
				anim.SetBool(hash.playerRun, false);
			}
		}
	}

	public static void SetHorizontalInput(int h) {
		horizontalInput = h;
	}

	void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	void Move(float h)
	{
		Vector3 moveVector = new Vector2();
		moveVector.Set(h, 0, 0);
		// Lerp at 0.05 over a step of h moves the player h*0.05 units per physics step, e.g. 0.05
		// for input 1.
		transform.position = Vector2.Lerp(transform.position, transform.position + moveVector, 0.05f);
	}





}
