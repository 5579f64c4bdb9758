/*
 * Acts as a floor button that counts as one of the exit's required items while something rests on
 * it. In Start it registers a slot with the Exit-tagged ExitController. On trigger enter and exit
 * it flips both that slot and its pressed animation.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    private Animator animator;
    private HashIDs hash;

    private ExitController exitController;
    private int itemIndex;

    void Awake()
    {
        exitController = GameObject.FindGameObjectWithTag ("Exit").GetComponent<ExitController>();

        animator = GetComponent<Animator>();
        hash = GameObject.FindWithTag("GameController").GetComponent<HashIDs>();
    }

    void Start()
    {
		itemIndex = exitController.RegisterObject ();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {   
        Pressed(true);
    }


    void OnTriggerExit2D(Collider2D collider)
    {
        // The button is released only when no collider but its own remains at its centre, so
        // another body still on it keeps it pressed.
        if (!System.Array.Exists (Physics2D.OverlapPointAll (transform.position), c => c.gameObject != gameObject))
        {
            Pressed (false);
        }
    }

    void Pressed (bool flag)
    {
        animator.SetBool(hash.buttonPressed, flag);

        if (flag)
        {
            exitController.ItemCollected (itemIndex);
        }
        else
        {
            exitController.ItemDeCollected (itemIndex);
        }
    }
}
