/*
 * Number tile for the small-to-large game. Its color is drawn from the palette when it is enabled.
 * Its first click plays a sound, sends its value to SmallToLargeNumberGame.CompareResponse, greys
 * the tile and clears the start tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class Block : MonoBehaviour
{

	private Button theButton;
	private Color32[] colors =
	{
		new Color32(255,49,88,255),
		new Color32(121,201,35,255),
		new Color32(238,113,12,255),
		new Color32(140,38,255,255),
		new Color32(255,201,37,255),
		new Color32(56,118,255,255),
	};

	private Color initialColor;
	private bool isClickedOnce;

	public int BlockValue { get; set; }

	void OnEnable()
	{

		theButton = GetComponent<Button>();

		theButton.onClick.AddListener(() => { OnButtonClick(); });
		SetRandomColor();
	}

	void SetRandomColor()
	{
		theButton.image.color = colors[UnityEngine.Random.Range(0, colors.Length)];
		initialColor = theButton.image.color;
	}

	void OnButtonClick()
	{
		if (isClickedOnce)
		{
			return;
		}

		if (!isClickedOnce)
		{
			isClickedOnce = true;
			AudioPlayer.instance.PlaySound(SoundEffects.Bloop);
			SmallToLargeNumberGame.instance.CompareResponse(BlockValue);
			ChangeButtonColor();

		}
		if (SmallToLargeNumberGame.instance.waitToStart)
		{
			SmallToLargeNumberGame.instance.waitToStart = false;
			SmallToLargeNumberGame.instance.HideTip();
		}
	}

	void ChangeButtonColor()
	{
		theButton.image.color = Color.gray;

	}

	public void ResetStatus()
	{
		// Brings back the color drawn in OnEnable, so a tile keeps one color across sets, and
		// allows one more click.
		theButton.image.color = initialColor;
		isClickedOnce = false;
	}
}
