using UnityEngine;
using System.Collections;

[RequireComponent(typeof(LineRenderer))]
public class lineSmoother : MonoBehaviour
{
    private LineRenderer LR;
    public Vector3[] positions;
    private Color A = new Color(000, 000, 255, 0); 
    private Color B = new Color(000, 255, 255, 0);

    float targetAlpha = 0.5f;
    float alphaSetTime;

	void Start()
	{
        LR = (GetComponent(typeof(LineRenderer))) as LineRenderer;

        int indexTO = 0;

        Vector3 prev = positions[0];
        foreach (Vector3 pos in positions)
        {
            int densityFactor = (Mathf.RoundToInt(Vector3.Distance(pos, prev)));

            for (int i = 0; i <= (densityFactor * 3); i++)
            {
                LR.SetPosition(indexTO, Vector3.Lerp(prev, pos, (i + 0.1f) / (densityFactor * 3)));
                indexTO++;
            }

            prev = pos;
        }
	}
	
	void OnEnable()
	{
        StartCoroutine(OnEnableNW());

	}

    IEnumerator OnEnableNW()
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
            A.a = Mathf.Lerp(A.a, targetAlpha, Time.deltaTime * 5f);
            B.a = Mathf.Lerp(B.a, targetAlpha, Time.deltaTime * 5f);
            LR.SetColors(A, B);
        }
	}
}
