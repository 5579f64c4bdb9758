/*
 * Runs the level exit. It owns a CollectToOpenObjects sized by amountToOpen, gives slots to
 * buttons and arrow managers, and opens or closes the doors as their state changes. While open,
 * its collider is a trigger. When the player enters it while no shift is moving, it hides the GUI,
 * stops input, moves the player into the door, plays the closing animations and reports completion
 * to GameManager.
 */
using System.Collections;
using UnityEngine;


public class ExitController : MonoBehaviour
{
    /// <summary>
    /// When false, the exit opens in Start, but any later ItemCollected or ItemDeCollected call
    /// still re-evaluates the state and can close it.
    /// </summary>
    public bool requireKey;
    public int amountToOpen;
    public Transform doors;

    private CollectToOpenObjects collectToOpenObjs;
    
    private Animator lightsAnimator;
    private Animator doorsAnimator;
    private GameObject levelGui;
    private Collider2D exitCollider;

    private Transform player;
    private HashIDs hash;
    
    void Awake()
    {
		// Created in Awake so that it exists before other objects register in their Start.
		collectToOpenObjs = new CollectToOpenObjects (amountToOpen);

        lightsAnimator = GetComponent<Animator>();
        doorsAnimator = doors.GetComponent<Animator> ();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        levelGui = GameObject.Find("GUI");
        exitCollider = GetComponent<Collider2D> ();
        hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();
    }

    void Start()
    {
        transform.localScale = new Vector2(1.025f, 1f);

        if (!requireKey)
        {
            SetToOpen ();
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
		if (!ShiftController.getInstance().IsMoving && collider.tag.Equals("Player"))
        {
            levelGui.SetActive(false);

            // Zero horizontal input stops the player and clears InputPlayer.isMoving.
            InputPlayer.SetInput(0);

            StartCoroutine("OnLevelComplete");
        }
    }

    IEnumerator OnLevelComplete()
    {
        Vector3 to = new Vector3 (this.transform.position.x, this.transform.position.y - 0.1f, this.transform.position.z);

        // Moves the player each frame toward a point 0.1 below the exit's centre until it is
        // within 0.06 units, since 0.0036 is 0.06 squared.
        while ((player.transform.position - to).sqrMagnitude > 0.0036)
        {
            player.transform.position = Vector3.Lerp (player.transform.position, to, 3f * Time.deltaTime);
			yield return null;
        }
		
        lightsAnimator.SetBool(hash.lightsAnimate, false);
        doorsAnimator.SetBool(hash.doorsAnimate, false);

        // Scene indices above totalLevels are the ones GameManager sends to TimeTrialController;
        // for those the round timer is paused here.
        if (Application.loadedLevel > GameManager.getInstance().totalLevels)
        {
            RoundTimer.Pause();
        }

        // Waits 100 times the current frame time before reporting completion, about 1.7 s at 60
        // fps.
        yield return new WaitForSeconds(100 * Time.deltaTime);
       
        LevelCompleted();
    }

    void LevelCompleted()
    {
        GameManager.getInstance().LevelCompleted();
    }

    void SetToOpen()
    {
        exitCollider.isTrigger = true;
        lightsAnimator.SetBool(hash.lightsAnimate, true);
        doorsAnimator.SetBool(hash.doorsAnimate, true);
    }

    public void SetToClose()
    {
        exitCollider.isTrigger = false;
        lightsAnimator.SetBool(hash.lightsAnimate, false);
        doorsAnimator.SetBool(hash.doorsAnimate, false);
    }

	public void ItemCollected (int index)
	{
		collectToOpenObjs.Collected (index, true);

		ManageState ();
	}

	public void ItemDeCollected (int index)
	{
		collectToOpenObjs.Collected (index, false);

		ManageState ();
	}

	public int RegisterObject()
	{
		return collectToOpenObjs.RegisterObject ();
	}

	/// <summary>
	/// Re-evaluated on every change, so a single uncollected item closes the exit again.
	/// </summary>
	public void ManageState()
	{
		if (collectToOpenObjs.allItemsCollected ())
		{
			SetToOpen ();
		}
		else
		{
			SetToClose();
		}
	}
}
