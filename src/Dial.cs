/*
 * Collects tapped digits into a number of at most ten characters and mirrors it in the userInput
 * text. On dial it compares that number with the givenNumber text and only logs the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;


public class Dial : MonoBehaviour
{

	[SerializeField] private Text userInput;
	[SerializeField] private Text givenNumber;
	private StringBuilder phoneNumber;

	void Awake ()
	{
		phoneNumber = new StringBuilder();
	}


	public void TypeNumber(string number)
	{
		// Once ten characters are held, further taps are dropped; DeleteLast frees room.
		if (phoneNumber.Length >= 10)
		{
			return;
		}

		phoneNumber.Append(number);
		PrintNumber();
	}

	public void DeleteLast()
	{
		if (phoneNumber.Length > 0)
		{
			phoneNumber.Remove(phoneNumber.Length - 1, 1);
			PrintNumber();
		}
	}

	void PrintNumber()
	{
		userInput.text = phoneNumber.ToString();
	}

	public void DialNumber()
	{
		if (givenNumber.text == phoneNumber.ToString())
		{
			Debug.Log("Correct Number");
		}
		else
		{
			Debug.Log("Wrong Number");
		}
	}
}
