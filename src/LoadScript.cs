/*
 * Turns a trigger zone into a one-time cargo pickup point for the player's tractor. When a
 * collider tagged Player enters, the zone's own tag (House0Load to House7Load) picks a kind of
 * cargo, and the name of the entering collider's parent picks one of three tractors. Together they
 * decide which cargo object to switch on. The zone then sets the static
 * CustomController.isTrailerActive flag and disables itself. It also moves the shared Arrow to an
 * unload point indexed by the RandomPos value read from the CustomController on
 * CustomControllerObject.
 */
using UnityEngine;

public class LoadScript : MonoBehaviour
{
    /// <summary>
    /// The twelve cargo fields come in groups of three per cargo kind. The unsuffixed field is
    /// switched on for Tractor_MD_Green1, the one ending in 1 for Tractor_MD_Blue2, and the one
    /// ending in 2 for Tractor_MD_Red3. This script only ever calls SetActive(true) on them.
    /// </summary>
    public GameObject straws;
    public GameObject farmCarts;
    public GameObject strawBaleSquare;
    public GameObject gate;
    public GameObject straws1;
    public GameObject farmCarts1;
    public GameObject strawBaleSquare1;
    public GameObject gate1;
    public GameObject straws2;
    public GameObject farmCarts2;
    public GameObject strawBaleSquare2;
    public GameObject gate2;
    /// <summary>
    /// A single marker moved by reference. Start places it on this zone, and each successful load
    /// moves it to an unload point. Any other script holding the same object sees those moves.
    /// </summary>
    public GameObject Arrow;
    /// <summary>
    /// UnLoadDestinationPoints is indexed with CustomController.RandomPos, so its length must
    /// exceed that value. For example, with 4 points RandomPos must be 0 to 3, or the indexer
    /// throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] LoadDestinationPoints, UnLoadDestinationPoints;
    /// <summary>
    /// Must carry a CustomController component. It is looked up with GetComponent on every load
    /// rather than cached, and a missing component makes the RandomPos read throw.
    /// </summary>
    public GameObject CustomControllerObject;
    // Start is called before the first frame update
    void Start()
    {
        // Puts the arrow on this zone at startup. If several zones share one Arrow, whichever
        // Start runs last decides where it ends up.
        Arrow.transform.position = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Unity calls this only when at least one of the two colliders is a trigger and a Rigidbody is
    /// involved. The method compares strings exactly, so tag and name spelling must match the scene
    /// objects.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // Any other collider entering the zone is ignored entirely, so the flag and arrow stay
        // unchanged.
        if (col.tag == "Player")
        {

            // A GameObject has one tag, so at most one of the eight tag blocks below runs for a
            // given entry.
            if (this.gameObject.tag == "House0Load")
            {
                // isTrailerActive is static, so loading at any zone sets it for every
                // CustomController and LoadScript at once. Nothing here sets it back to false.
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {
                    // The braces around these checks form a plain block, not an else. The tractor
                    // checks run whether or not the flag was already true. The entering collider
                    // must have a parent Transform, because reading .name on a null parent throws.
                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        straws.SetActive(true);
                        // Deactivating the zone stops further trigger callbacks, making the pickup
                        // single-use. The method still continues after this call, so the arrow
                        // line below runs.
                        this.gameObject.SetActive(false);
                        // RandomPos is read at the moment of loading. If it is 2, the arrow jumps
                        // to UnLoadDestinationPoints[2], wherever that point sits.
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    // A parent name that matches none of the three tractors still sets the flag
                    // above, but it activates no cargo and leaves the zone active.
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        straws1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        straws2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                }

            }
            // House1Load and House3Load both switch on the same gate objects, so a tractor could
            // show the gate cargo after loading at either zone.
            if (this.gameObject.tag == "House1Load")
            {
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {
                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        gate.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        gate1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        gate2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                }
            }
            // House2Load, House6Load and House7Load all activate the strawBaleSquare set.
            if (this.gameObject.tag == "House2Load")
            {
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {

                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        strawBaleSquare.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        strawBaleSquare1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        strawBaleSquare2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                }
            }
            // Same outcome as House1Load: the gate object for the matching tractor is switched on.
            if (this.gameObject.tag == "House3Load")
            {
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {
                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        gate.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        gate1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        gate2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }

                }
            }
            // Same outcome as House0Load: the straws object for the matching tractor is switched
            // on.
            if (this.gameObject.tag == "House4Load")
            {
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {
                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        straws.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        straws1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        straws2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                }
            }
            // Only zone that uses the farmCarts set.
            if (this.gameObject.tag == "House5Load")
            {
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {
                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        farmCarts.SetActive(true);
                        this.gameObject.SetActive(false);
                    Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        farmCarts1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        farmCarts2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                }
            }
            // Same as House2Load, activating strawBaleSquare for the matching tractor.
            if (this.gameObject.tag == "House6Load")
            {
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {
                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        strawBaleSquare.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        strawBaleSquare1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        strawBaleSquare2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                }
            }
            // Last tag handled. Any zone tagged outside House0Load to House7Load reacts to the
            // player with no effect at all.
            if (this.gameObject.tag == "House7Load")
            {
                if (CustomController.isTrailerActive == false)
                {

                    CustomController.isTrailerActive = true;

                }
                {
                    if (col.transform.parent.name == "Tractor_MD_Green1")
                    {
                        strawBaleSquare.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    if (col.transform.parent.name == "Tractor_MD_Blue2")
                    {
                        strawBaleSquare1.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                    // The three name checks are independent ifs, but a parent has one name, so at
                    // most one of them fires per entry.
                    if (col.transform.parent.name == "Tractor_MD_Red3")
                    {
                        strawBaleSquare2.SetActive(true);
                        this.gameObject.SetActive(false);
                        Arrow.transform.position = UnLoadDestinationPoints[CustomControllerObject.GetComponent<CustomController>().RandomPos].transform.position;
                    }
                }
            }
        }
    }
}
