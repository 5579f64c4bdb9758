/*
 * Counts how many arrow pairs are linked and tells the ExitController on the same object when
 * every pair is linked, so the exit can open. In Start it registers one slot with ExitController
 * and subscribes to ShiftController. After every shift it unlinks all arrows on the root and side
 * platforms and builds the links again. To relink, it raycasts from each platform along each
 * arrow's direction and links the first arrow on the hit object that faces the opposite way.
 */
using UnityEngine;

public class ArrowManager : MonoBehaviour, IShiftListener
{
    /// <summary>
    /// Number of linked pairs needed; the exit slot is marked collected only when
    /// currentlyActivated reaches exactly this value.
    /// </summary>
    public int arrowBlocks;
    
    private int currentlyActivated;

    private ExitController exitController;
    private int itemIndex;

    void Awake()
    {
        exitController = GetComponent<ExitController> ();
    }

    void Start()
    {
		itemIndex = exitController.RegisterObject ();
		ShiftController.getInstance().AddListener(this);
    }
    

    /// <summary>
    /// A pair counts only once: if a is already active nothing changes, so repeated calls for the
    /// same pair do not raise the count twice.
    /// </summary>
    public void Activate (Arrow a, Arrow b)
    {
        if (!a.activated)
        {
            a.activated = b.activated = true;
            currentlyActivated++;
            
            if (currentlyActivated == arrowBlocks)
            {
                exitController.ItemCollected (itemIndex);
            }
        }
    }

    /// <summary>
    /// Any unlink marks the slot uncollected even while other pairs stay linked, so the exit closes
    /// until every pair is linked again.
    /// </summary>
    public void DeActivate (Arrow a, Arrow b)
    {
        if (a.activated)
        {
            a.activated = b.activated = false;
            currentlyActivated--;
            exitController.ItemDeCollected (itemIndex);
        }
    }

	// DOING THE COMPLICATED ARROWS' CONNECTION AFTER A SHIFT
	// GOT MESSY WITH CHANGING POSITIONS OF THE PLATFORMS
	// SO ONLY CHANCE TO DO THIS IS RECALCULATING EVERYTHING COMPLELY DIFFERENT EVERY SHIFT
	// THIS WAY ONLY THE BASIC MANAGEMENT OF ITS CONNECTION OR RELATION OR W/E
	// IS WRITTEN NORMALLY BUT EVERY TIME THE A SHIFT OCCURS IT'S RESET AND CALCULATED ALL OVER AGAIN.
	public void ShiftOccured()
	{
		Arrow[] rootArrows = ShiftController.getInstance ().RootPlatform.GetComponentsInChildren<Arrow> ();
		Arrow[] sideArrows = ShiftController.getInstance ().SidePlatform.GetComponentsInChildren<Arrow> ();

		// Resetting link/connection of the arrows after a shift
		for (int i = 0; i < rootArrows.Length; i++)
		{
			// Each arrow is cleared with its previous sibling. The check on a.activated means that
			// a pair already cleared from the other platform's side does not lower the counter a
			// second time.
			DeActivate (rootArrows [i], rootArrows [i].sibling);
		}

		for (int i = 0; i < sideArrows.Length; i++)
		{
			DeActivate (sideArrows [i], sideArrows [i].sibling);
		}
		// Resested


		// Recalculating connections
		Collider2D[] rootColliders;
		Collider2D[] sideColliders;
		RaycastHit2D raycastHit;

		for(int i = 0; i < rootArrows.Length; i++)
		{
			// The platform's own colliders are turned off around the raycast so the ray is not
			// stopped by the platform it starts from, then turned back on at once.
			rootColliders = ShiftController.getInstance().RootPlatform.GetComponents<Collider2D>();
			
			foreach(Collider2D c in rootColliders)
			{
				c.enabled = false;
			}
			
			// The ray starts at the platform's centre, not at the arrow, reaches at most 5 units,
			// uses layer mask 256, and only the first collider hit is examined.
			raycastHit = Physics2D.Raycast(ShiftController.getInstance().RootPlatform.position, rootArrows[i].direction, 5f, 256);
			
			foreach(Collider2D c in rootColliders)
			{
				c.enabled = true;
			}

			if (raycastHit)
			{
				Arrow[] arrows = raycastHit.transform.GetComponentsInChildren<Arrow>();

				foreach (Arrow a in arrows)
				{
					// Only an exactly opposite arrow forms a link; for example, (1,0) pairs with
					// (-1,0). The first matching child wins and the search stops.
					if (a.direction == - rootArrows[i].direction)
					{
						Activate (a, rootArrows[i]);
						rootArrows[i].sibling = a;
						a.sibling = rootArrows [i];
						break;
					}
				}
			}			
		}

		// Same pass for the side platform. Where the hit arrow is already active, Activate leaves
		// the counter unchanged, but the siblings are still reassigned.
		for(int i = 0; i < sideArrows.Length; i++)
		{
			sideColliders = ShiftController.getInstance().SidePlatform.GetComponents<Collider2D>();
			
			foreach(Collider2D c in sideColliders)
			{
				c.enabled = false;
			}
			
			raycastHit = Physics2D.Raycast(ShiftController.getInstance().SidePlatform.position, sideArrows[i].direction, 5f, 256);
			
			foreach(Collider2D c in sideColliders)
			{
				c.enabled = true;
			}			
			
			if (raycastHit)
			{
				Arrow[] arrows = raycastHit.transform.GetComponentsInChildren<Arrow>();

				foreach (Arrow a in arrows)
				{
					if (a.direction == - sideArrows[i].direction)
					{
						Activate (a, sideArrows[i]);
						sideArrows[i].sibling = a;
						a.sibling = sideArrows [i];
						break;
					}
				}
			}
		}
		// Recalculated
	}
}
