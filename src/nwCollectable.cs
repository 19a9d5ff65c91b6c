/*
 * Implements a star pickup. Start registers it in nwMAIN's starList as uncollected. A Player
 * trigger entry, accepted only while the level is not rotating or being dragged, hides the mesh,
 * starts the effects, increments both star counters and records the star as lastStar.
 */
using UnityEngine;

public class nwCollectable : MonoBehaviour
{
    nwMAIN mainScript;
    public GameObject collectMesh;
    public ParticleSystem particlesCollect;
    public ParticleSystem particlesAfter;
    bool collected;
    public bool mustBeCollected = true;
    public int score = 100;
    void Start ()
    {
        // Requires a scene object named "_MAIN SCRIPT" carrying nwMAIN.
        mainScript = GameObject.Find ("_MAIN SCRIPT").GetComponent (typeof (nwMAIN)) as nwMAIN;
        mainScript.starList.Add (this, false);
    }
    void OnTriggerEnter (Collider col)
    {
        if (col.tag == "Player" && !collected && !mainScript.beingRotated && !mainScript.isRotating && !mainScript.isDragging ) {
            collected = true;
            audio.Play ();
            particlesCollect.gameObject.SetActive (true);
            particlesAfter.gameObject.SetActive (true);
            collectMesh.renderer.enabled = false;
            mainScript.starsCollectedMax++;
            mainScript.starsCollected++;
            mainScript.starList[this] = true;
            mainScript.lastStar = this;
            // Disabling the collider, together with the collected flag, blocks a second count.
            collider.enabled = false;
        }
    }
    /// <summary>
    /// Restores the visuals and collider, but leaves nwMAIN's counters and starList entry
    /// unchanged.
    /// </summary>
    public void enableStar ()
    {
        particlesCollect.gameObject.SetActive( false );
        particlesAfter.gameObject.SetActive( false );
        collider.enabled = true;
        collectMesh.renderer.enabled = true;
        collected = false;
    }
    void removeStar ()
    {
    }
}
