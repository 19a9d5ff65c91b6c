using UnityEngine;

public class nwGUI : MonoBehaviour
{
	public bool galaxyCompleted;
	public GameObject[] galaxyWinStuff;
	public UIPanel pausePanel;
	public UILabel ingameTimer;
	public float timeSubtract;
	public nwCharacter charScript;
	public bool arrowDown;
	public nwRotationHighlighter rotationHighlighter;
	public GAMEMANAGER gameManager;

	private void Update()
	{
		// Play time since the intro ended (introEnd sets timeSubtract), shown when SHOWTIMER is on.
		ingameTimer.text = ((int)(Time.timeSinceLevelLoad - timeSubtract)).ToString();
		if (PlayerPrefs.GetInt("SHOWTIMER", 0) == 1) {
			ingameTimer.alpha = 1f;
		}
	}

	public void pauseMenu2(bool pause)
	{
		pausePanel.gameObject.SetActive(pause);
		Time.timeScale = pause ? 0f : 1f;
	}

	public void moveTL2()
	{
		move(Vector3.forward);
	}

	public void moveTR2()
	{
		move(Vector3.right);
	}

	public void moveBL2()
	{
		move(Vector3.left);
	}

	public void moveBR2()
	{
		move(Vector3.back);
	}

	public void nextLevel2()
	{
		gameManager.nextLevel();
	}

	private void move(Vector3 direction)
	{
		if (charScript.cantMove) {
			return;
		}
		// guideEnable marks the press that opened the guide; that press moves nothing.
		if (charScript.skipMove) {
			charScript.skipMove = false;
			return;
		}
		charScript.transform.position += direction;
		// nwCrumblingPlatform counts steps by stepID.
		charScript.stepID++;
	}
}
