/*
 * Holds per-level unlock costs in stars, medals and coins as one instance kept across scene loads
 * and reached through getInstance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	
	public int[] starsToLevelUnlock;
	public int[] medalsToLevelUnlock;
	public int[] coinsToLevelUnlock;


	static LevelManager instance = null;
	void Awake()
	{
		if (!instance) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(this);
	}


	public static LevelManager getInstance() {
		return instance;
	}


}
