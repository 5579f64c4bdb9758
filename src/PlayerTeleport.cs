/*
 * Manages a saved count of teleports. With a count above zero, UnlockFeature builds teleport and
 * undo buttons under GUI and a hidden confirmation window. Teleport freezes the player in a
 * prepare sprite and, a short wait later, listens for a touch in the allowed area; that touch
 * moves the player, hides GUI and shows the window. Ok spends one teleport and locks at zero; No
 * restores the player and listens again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerTeleport : ActionListener {
	Transform player;
	Touch touch;
	public static bool isUnlocked = false;
	public Sprite prepareTeleportPlayer;
	public GameObject btTeleport;
	public GameObject undoBtTeleport;
	public static GameObject bt;
	public static GameObject ubt;
	public static int amount;
	public GameObject confirmationWindow;
	GameObject confirmWindow;
	Vector2 playerPrevPos;
	GameObject gui;


	void Awake() {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		gui = GameObject.Find("GUI");
		amount = PlayerPrefs.GetInt("PlayerTeleport");

		// The static flag keeps an earlier unlock, so the buttons are built even when the saved
		// count is zero.
		if (isUnlocked || PlayerPrefs.GetInt("PlayerTeleport") > 0) {
			UnlockFeature ();
		}
	}

	void SetUpConfirmWindow() {
		confirmWindow = Instantiate(confirmationWindow, Vector2.zero, Quaternion.identity) as GameObject;
		confirmWindow.GetComponent<Canvas>().worldCamera = Camera.main;
		Transform ok = confirmWindow.transform.FindChild ("ok");
		Transform not = confirmWindow.transform.FindChild ("not");

		EventTrigger.Entry toOk = new EventTrigger.Entry ();
		toOk.eventID = EventTriggerType.PointerClick;
		toOk.callback.AddListener ((eventData) => { TeleportOk ();});
		EventTrigger.Entry toNot = new EventTrigger.Entry ();
		toNot.eventID = EventTriggerType.PointerClick;
		toNot.callback.AddListener ((eventData) => { TeleportNo ();});

		ok.GetComponent<EventTrigger> ().triggers.Add (toOk);
		not.GetComponent<EventTrigger> ().triggers.Add (toNot);
		confirmWindow.SetActive (false);
	}

	public void WaitForTeleport()
	{
		bt.SetActive (false);
		ubt.SetActive (true);
		PlayerTeleportMode(true);
		StartCoroutine ("WaitAndStartListener");
	}
	IEnumerator WaitAndStartListener() {

		// Delays listening by about two frame durations, so a touch still down from the button
		// press on this frame is not checked.
		yield return new WaitForSeconds (Time.deltaTime*2);
		StartListener();
	}

	public void CancelTeleport()
	{
		CancelListener ();
		bt.SetActive (true);
		ubt.SetActive (false);
		PlayerTeleportMode (false);
	}


	void SetTeleportButton()
	{
		// bt and ubt are static, so existing buttons are reused across instances instead of being
		// rebuilt.
		if(!bt) {
			bt = Instantiate(btTeleport, new Vector2(0, -2.3f), Quaternion.identity) as GameObject;
			bt.transform.SetParent(gui.transform);

			bt.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 27f);
			bt.transform.localScale = Vector3.one;

			EventTrigger.Entry e = new EventTrigger.Entry();
			e.eventID = EventTriggerType.PointerClick;
			e.callback.AddListener( (eventData) => { WaitForTeleport();} );
			bt.GetComponent<EventTrigger>().triggers.Add(e);

			bt.SetActive(true);
		}
	}
	
	void SetUndoButton()
	{
		if(!ubt) {
			ubt = Instantiate(undoBtTeleport, new Vector2(0, -2.3f), Quaternion.identity) as GameObject;
			ubt.transform.SetParent(gui.transform);
			ubt.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 27f);
			ubt.transform.localScale = Vector3.one;
			
			EventTrigger.Entry e = new EventTrigger.Entry();
			e.eventID = EventTriggerType.PointerClick;
			e.callback.AddListener( (eventData) => { CancelTeleport();} );
			ubt.GetComponent<EventTrigger>().triggers.Add(e);
			
			ubt.SetActive(false);
		}
	}

	public void LockFeature()
	{
		isUnlocked = false;
		Destroy (bt);
		Destroy (ubt);
	}
	public void UnlockFeature()
	{
		isUnlocked = true;
		SetTeleportButton ();
		SetUndoButton ();
		SetUpConfirmWindow ();
		ubt.transform.SetParent (gui.transform);
		bt.transform.SetParent (gui.transform);
	}

	#region Action listener
	public override void OnEventTriggerAction()
	{
		CancelListener();
		// GUI is hidden before the window shows, so the buttons cannot be pressed while the choice
		// is open.
		gui.SetActive (false);
		Teleport ();
		confirmWindow.SetActive (true);
	}

	public void TeleportOk()
	{
		PlayerTeleportMode(false);
		confirmWindow.SetActive (false);
		gui.SetActive (true);
		UpdateTeleportAmount ();
	}
	void UpdateTeleportAmount() {
		amount --;
		PlayerPrefs.SetInt ("PlayerTeleport", amount);
		// Example: with 1 left, Ok saves 0 and destroys both buttons; with 3, it saves 2 and shows
		// the teleport button again.
		if(amount == 0) {
			LockFeature();
		} else {
			bt.SetActive (true);
			ubt.SetActive (false);
		}

	}
	public void TeleportNo()
	{
		confirmWindow.SetActive (false);
		// The player stays in teleport mode, so another tap can pick a new spot.
		player.position = playerPrevPos;
		gui.SetActive (true);
		StartCoroutine ("WaitAndStartListener");
	}

	#endregion
	void PlayerTeleportMode(bool flag)
	{
		player.GetComponent<Animator>().enabled = !flag;
		if(flag) {
			player.GetComponent<SpriteRenderer>().sprite = prepareTeleportPlayer;
		}
		// Kinematic while waiting, so gravity and forces leave the frozen player in place.
		player.GetComponent<Rigidbody2D>().isKinematic = flag;
		InputPlayer.SetInput(0);
	}


	void Teleport()
	{
		playerPrevPos = player.position;
		Vector3 toMove = Camera.main.ScreenToWorldPoint(touch.position);
		toMove = new Vector3(toMove.x, toMove.y, player.position.z);
		player.position = toMove;
	}


	bool CheckArea(Vector3 area) {
		// Targets must lie above y -2.3 and more than 0.6 from x 0 on either side; e.g. (0.4, 1)
		// is refused.
		return (area.y > -2.3f && Mathf.Abs(area.x) > 0.6f);
	}
	public override bool EventTrigger()
	{
		if(Input.touchCount == 0) {
			return false;
		}
		// Only the first touch is read, and it is kept for Teleport to use.
		touch = Input.GetTouch(0);
		if(CheckArea(Camera.main.ScreenToWorldPoint(touch.position))) {
			return true;
		} else {
			return false;
		}
	}
}
