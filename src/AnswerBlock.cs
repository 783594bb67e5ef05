/*
 * Answer button for the addition game. It shows a number in a color drawn at random from its
 * palette. Its first click reports its value to SolveEquationManager.CheckAnswer, plays a sound
 * and clears the start tip, and later clicks are ignored until ResetStatus runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerBlock : MonoBehaviour
{

	[SerializeField] private Text numberText;
	private Button theButton;
	private Color32[] colors =
	{
		new Color32(255,49,88,255),
		new Color32(121,201,35,255),
		new Color32(238,113,12,255),
		new Color32(140,38,255,255),
		new Color32(56,118,255,255),
	};

	private Color initialColor;
	private bool isClickedOnce;

	public int BlockValue { get; set; }

	void OnEnable()
	{
		theButton = GetComponent<Button>();
		theButton.onClick.AddListener(() => { OnButtonClick(); });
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
			// The flag is set before CheckAnswer because a right answer regenerates the equation
			// and resets every block, and that leaves this block clickable again.
			isClickedOnce = true;
			SolveEquationManager.instance.CheckAnswer(BlockValue);
			AudioPlayer.instance.PlaySound(SoundEffects.Bloop);
		}

		if (SolveEquationManager.instance.waitToStart)
		{
			SolveEquationManager.instance.waitToStart = false;
			SolveEquationManager.instance.HideTip();
		}

	}

	void ChangeButtonColor()
	{
		theButton.image.color = Color.gray;

	}

	public void ResetStatus()
	{
		SetRandomColor();
		isClickedOnce = false;
	}

	public void SetText(int number)
	{
		numberText.text = number.ToString();
		SetRandomColor();
	}
}
