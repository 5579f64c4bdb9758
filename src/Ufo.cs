/*
 * Empty marker type, checked on platforms by UfoManager through downSideHas.
 */
using UnityEngine;

public class Ufo : MonoBehaviour {
}
