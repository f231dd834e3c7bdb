/*
 * Keeps a coin total shown in a UI text and awards bonus coins for jumps, each bonus written to
 * one of up to three notification lines. The reward overload fills the lines and schedules
 * hideNotificStart after three seconds. That method sets isHide, and Update then fades the lines
 * and the divider frame by frame until they are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class localCoinMng : MonoBehaviour
{
	public int coinCount;

	public Text[] notificTxt = new Text[3];

	public Text coinTxt;

	public Image line;

	public float hideSpeed;

	private int currentNotificTxt;

	private bool isHide;

	private void Start()
	{
		for (int i = 0; i < notificTxt.Length; i++)
		{
			notificTxt[i].text = string.Empty;
		}
		line.color = new Color(line.color.r, line.color.g, line.color.b, 0f);
	}

	public void scoreIncrement()
	{
		coinCount++;
		coinTxt.text = coinCount.ToString();
	}

	public void clear()
	{
		coinCount = 0;
		coinTxt.text = "0";
	}

	public void scoreIncrement(int flipCount, float height, float distance)
	{
		// Only jumps with more than one flip and a height above 0.5 earn anything; other calls
		// leave the coins and UI untouched.
		if (flipCount > 1 && height > 0.5f)
		{
			isHide = false;
			// Cancelling any pending hide means a new reward restarts the three-second display
			// rather than being faded early.
			CancelInvoke("hideNotificStart");
			int coinReward = 0;
			// currentNotificTxt is the next free line while rewards are added, and afterwards the
			// number of lines Update fades.
			currentNotificTxt = 0;
			line.color = new Color(line.color.r, line.color.g, line.color.b, 1f);
			for (int i = 0; i < notificTxt.Length; i++)
			{
				notificTxt[i].color = new Color(notificTxt[i].color.r, notificTxt[i].color.g, notificTxt[i].color.b, 1f);
				notificTxt[i].text = string.Empty;
			}
			switch (flipCount)
			{
			case 1:
				coinReward++;
				notificTxt[currentNotificTxt].text = "Flip + 1";
				currentNotificTxt++;
				break;
			case 2:
				coinReward += 3;
				notificTxt[currentNotificTxt].text = "Double flip + 3";
				currentNotificTxt++;
				break;
			case 3:
				coinReward += 9;
				notificTxt[currentNotificTxt].text = "Triple flip + 9";
				currentNotificTxt++;
				break;
			}
			// Example: flipCount 2, height 2 and distance 8 give 3 + 1 + 1 = 5 coins and fill all
			// three lines.
			if (height < 3f)
			{
				coinReward++;
				notificTxt[currentNotificTxt].text = "Height + 1";
				currentNotificTxt++;
			}
			if (distance > 7f)
			{
				coinReward++;
				notificTxt[currentNotificTxt].text = "Distance + 1";
				currentNotificTxt++;
			}
			if (currentNotificTxt > 0)
			{
				Invoke("hideNotificStart", 3f);
			}
			coinCount += coinReward;
			coinTxt.text = coinCount.ToString();
		}
	}

	private void hideNotificStart()
	{
		isHide = true;
	}

	private void Update()
	{
		if (isHide)
		{
			// Only the first line's alpha is checked, because every filled line starts at 1 and
			// fades at the same rate of hideSpeed per second.
			if (notificTxt[0].color.a > 0.0001f)
			{
				for (int i = 0; i < currentNotificTxt; i++)
				{
					notificTxt[i].color = new Color(notificTxt[i].color.r, notificTxt[i].color.g, notificTxt[i].color.b, notificTxt[i].color.a - hideSpeed * Time.deltaTime);
				}
				line.color = new Color(line.color.r, line.color.g, line.color.b, line.color.a - hideSpeed * Time.deltaTime);
			}
			else
			{
				for (int j = 0; j < currentNotificTxt; j++)
				{
					notificTxt[j].text = string.Empty;
				}
				line.color = new Color(line.color.r, line.color.g, line.color.b, 0f);
				isHide = false;
			}
		}
	}
}
