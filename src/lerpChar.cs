/*
 * Drifts toward one fifth of the grounded character's position each frame, and removes itself at
 * the finish.
 */
using UnityEngine;

public class lerpChar : MonoBehaviour
{
    public nwCharacter characterObj;

    void LateUpdate()
    {
        if (characterObj.inFinish)
            Destroy(this);

        if (!(characterObj.inAir || characterObj.justRespawned))
        {
            transform.position = Vector3.Lerp(transform.position, characterObj.transform.position / 5, Time.deltaTime);
        }
    }
}
