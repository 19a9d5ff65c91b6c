/*
 * Plays the opening character sequence. The character is held on attachForm, plays the portal
 * animation and sound after 2 s, is then released into a fall, and settles into idle before
 * startIdle.
 */
using UnityEngine;
using System.Collections;

public class introScript : MonoBehaviour 
{
    public nwCharacter charScript;

    public Transform attachForm;
    public Transform charRoot;
    public GameObject charOrient;
    public AudioClip fall;

    public AnimationCurve scaleCurve;

    Vector3 charScale = Vector3.zero;

    IEnumerator Start()
    {
        charScript.isAttached = true;
        charScript.extraY = 0.5f;
        charScript.attachedTransform = attachForm.transform;

        yield return new WaitForSeconds(2.0f);

        charScript.charAnimations.Stop();
        charScript.charAnimations.Play("portal");
        audio.Play();

        yield return new WaitForSeconds(1.5f);
        charScript.isAttached = false;
        charScript.charAnimations.Play("fall2");

        yield return new WaitForSeconds(0.2f);
        audio.clip = fall;
        audio.Play();

        yield return new WaitForSeconds(1f);
        charScript.charAnimations.Play("idle1");

        yield return new WaitForSeconds(0.5f);
        charScript.startIdle();
    }
    
    void Update()
    {
        // The scale follows the curve over the second from 2.25 s to 3.25 s after load. For
        // example, at 2.75 s the curve is read at 0.5.
        charScale.x = charScale.y = charScale.z = scaleCurve.Evaluate(Mathf.Clamp01(Time.timeSinceLevelLoad - 2.25f));
        charRoot.transform.localScale = charScale;
    }
}
