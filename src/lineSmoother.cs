/*
 * Densifies a polyline into the LineRenderer on Start, and fades the line in and out each time it
 * is enabled.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(LineRenderer))]
public class lineSmoother : MonoBehaviour
{
    private LineRenderer line;
    public Vector3[] positions;
    private Color startColor = new Color(000, 000, 255, 0); 
    private Color endColor = new Color(000, 255, 255, 0);

    float targetAlpha = 0.5f;
    float alphaSetTime;

	void Start()
	{
        line = (GetComponent(typeof(LineRenderer))) as LineRenderer;

        // The LineRenderer's vertex count is not set here, so it must already cover every index
        // written below.
        int index = 0;

        Vector3 prev = positions[0];
        foreach (Vector3 pos in positions)
        {
            // Each segment gets round(distance)·3+1 points, so distance 2 gives 7 points at t =
            // 0.1/6 through 6.1/6. On the first pass pos equals prev, and Vector3.Lerp clamps t =
            // 0.1/0 to 1.
            int densityFactor = (Mathf.RoundToInt(Vector3.Distance(pos, prev)));

            for (int i = 0; i <= (densityFactor * 3); i++)
            {
                line.SetPosition(index, Vector3.Lerp(prev, pos, (i + 0.1f) / (densityFactor * 3)));
                index++;
            }

            prev = pos;
        }
	}
	
	void OnEnable()
	{
        StartCoroutine(fadeOut());

	}

    /// <summary>
    /// Alpha heads to 0.5 for 5 s, then toward 0. The object is deactivated 2 s later.
    /// </summary>
    IEnumerator fadeOut()
    {
        targetAlpha = 0.5f;
        yield return new WaitForSeconds(5f);
        targetAlpha = 0f;
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);

    }

	void FixedUpdate()
    {
        if (Time.time - alphaSetTime > -2f)
        {
            startColor.a = Mathf.Lerp(startColor.a, targetAlpha, Time.deltaTime * 5f);
            endColor.a = Mathf.Lerp(endColor.a, targetAlpha, Time.deltaTime * 5f);
            line.SetColors(startColor, endColor);
        }
	}
}
