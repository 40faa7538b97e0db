/*
 * Keeps a coin total and shows it with six digit sprites, counting the shown value up toward the
 * total. AddCoins only changes the total, and Update animates the display toward it. DeductCoins
 * and SetCoins redraw at once. ShowCoins chooses which digit slots to show and where to place
 * them, and GetDigit extracts each decimal digit to index numbers.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ShopCoins : MonoBehaviour {

	/// <summary>
	/// Six slots, with the lowest index leftmost. numbers is indexed by digit value, 0 to 9.
	/// </summary>
	public SpriteRenderer[] digits;
	public Sprite[] numbers;
	int coins;
	int displayCoins=0;

	void OnEnable(){

	}

	void Update () {			
		if(displayCoins<coins){
			// Each frame adds a twentieth of the remaining gap plus one. Counting from 0 to 100,
			// the first step reaches 6 (5 + 1) and the next reaches 11 (4 + 1), so large gaps
			// close fast and the last units tick by one.
			int add = Mathf.FloorToInt( (coins-displayCoins) /20f);
			displayCoins += add + 1;
			if(displayCoins>coins){
				displayCoins=coins;
			}
			ShowCoins(displayCoins);
		}
			
		// After a deduction the shown value can sit above the total. It is snapped down here
		// without a redraw, because DeductCoins already drew the total.
		if(displayCoins>coins){
			displayCoins=coins;
		}
	}
		
	public void AddCoins(int addition){
		// The new total appears through Update's count-up, not immediately.
		coins+=addition;
	}

	public int GetCoins(){
		return coins;
	}

	public void DeductCoins(int deduction){
		coins-=deduction;
		ShowCoins(coins);
	}

	public void SetCoins(int newCoins){
		// Sets both values together so that no count-up plays.
		displayCoins = coins = newCoins;
		ShowCoins(coins);
	}

	void ShowCoins(int newCoins){
		// Negative totals display as 0, and totals above 999999 display as 999999.
		newCoins = Mathf.Clamp(newCoins, 0, 999999);

		// Slots used: 1 digit uses slot 3, 2 digits use slots 2–3, 3 use 1–3, 4 use 1–4, 5 use 0–4
		// and 6 use all. Positions roughly centre the group with spacing of about 0.18 to 0.19.
		if(newCoins<10){
			digits[0].GetComponent<Renderer>().enabled = false;
			digits[1].GetComponent<Renderer>().enabled = false;
			digits[2].GetComponent<Renderer>().enabled = false;
			digits[3].GetComponent<Renderer>().enabled = true;
			digits[4].GetComponent<Renderer>().enabled = false;
			digits[5].GetComponent<Renderer>().enabled = false;

			digits[3].transform.localPosition = new Vector2 (0, 0);
			// GetDigit(n, 1) is the ones digit.
			digits[3].sprite = numbers[GetDigit(newCoins, 1)];
		}else if(newCoins<100){
			digits[0].GetComponent<Renderer>().enabled = false;
			digits[1].GetComponent<Renderer>().enabled = false;
			digits[2].GetComponent<Renderer>().enabled = true;
			digits[3].GetComponent<Renderer>().enabled = true;
			digits[4].GetComponent<Renderer>().enabled = false;
			digits[5].GetComponent<Renderer>().enabled = false;

			digits[2].transform.localPosition = new Vector2 (-0.09f, 0);
			digits[3].transform.localPosition = new Vector2 (0.1f, 0);
			digits[2].sprite = numbers[GetDigit(newCoins, 2)];
			digits[3].sprite = numbers[GetDigit(newCoins, 1)];
		}else if(newCoins<1000){
			digits[0].GetComponent<Renderer>().enabled = false;
			digits[1].GetComponent<Renderer>().enabled = true;
			digits[2].GetComponent<Renderer>().enabled = true;
			digits[3].GetComponent<Renderer>().enabled = true;
			digits[4].GetComponent<Renderer>().enabled = false;
			digits[5].GetComponent<Renderer>().enabled = false;

			digits[1].transform.localPosition = new Vector2 (-0.19f, 0);
			digits[2].transform.localPosition = new Vector2 (0, 0);
			digits[3].transform.localPosition = new Vector2 (0.19f, 0);
			digits[1].sprite = numbers[GetDigit(newCoins, 3)];
			digits[2].sprite = numbers[GetDigit(newCoins, 2)];
			digits[3].sprite = numbers[GetDigit(newCoins, 1)];
		}else if(newCoins<10000){
			digits[0].GetComponent<Renderer>().enabled = false;
			digits[1].GetComponent<Renderer>().enabled = true;
			digits[2].GetComponent<Renderer>().enabled = true;
			digits[3].GetComponent<Renderer>().enabled = true;
			digits[4].GetComponent<Renderer>().enabled = true;
			digits[5].GetComponent<Renderer>().enabled = false;

			digits[1].transform.localPosition = new Vector2 (-0.28f, 0);
			digits[2].transform.localPosition = new Vector2 (-0.09f, 0);
			digits[3].transform.localPosition = new Vector2 (0.1f, 0);
			digits[4].transform.localPosition = new Vector2 (0.29f, 0);
			digits[1].sprite = numbers[GetDigit(newCoins, 4)];
			digits[2].sprite = numbers[GetDigit(newCoins, 3)];
			digits[3].sprite = numbers[GetDigit(newCoins, 2)];
			digits[4].sprite = numbers[GetDigit(newCoins, 1)];
		}else if(newCoins<100000){
			digits[0].GetComponent<Renderer>().enabled = true;
			digits[1].GetComponent<Renderer>().enabled = true;
			digits[2].GetComponent<Renderer>().enabled = true;
			digits[3].GetComponent<Renderer>().enabled = true;
			digits[4].GetComponent<Renderer>().enabled = true;
			digits[5].GetComponent<Renderer>().enabled = false;

			digits[0].transform.localPosition = new Vector2 (-0.38f, 0);
			digits[1].transform.localPosition = new Vector2 (-0.19f, 0);
			digits[2].transform.localPosition = new Vector2 (0, 0);
			digits[3].transform.localPosition = new Vector2 (0.19f, 0);
			digits[4].transform.localPosition = new Vector2 (0.38f, 0);
			digits[0].sprite = numbers[GetDigit(newCoins, 5)];
			digits[1].sprite = numbers[GetDigit(newCoins, 4)];
			digits[2].sprite = numbers[GetDigit(newCoins, 3)];
			digits[3].sprite = numbers[GetDigit(newCoins, 2)];
			digits[4].sprite = numbers[GetDigit(newCoins, 1)];
		}else{
			if(newCoins>999999){
				newCoins = 999999;
			}

			digits[0].GetComponent<Renderer>().enabled = true;
			digits[1].GetComponent<Renderer>().enabled = true;
			digits[2].GetComponent<Renderer>().enabled = true;
			digits[3].GetComponent<Renderer>().enabled = true;
			digits[4].GetComponent<Renderer>().enabled = true;
			digits[5].GetComponent<Renderer>().enabled = true;

			digits[0].transform.localPosition = new Vector2 (-0.4f, 0);
			digits[1].transform.localPosition = new Vector2 (-0.22f, 0);
			digits[2].transform.localPosition = new Vector2 (-0.04f, 0);
			digits[3].transform.localPosition = new Vector2 (0.14f, 0);
			digits[4].transform.localPosition = new Vector2 (0.32f, 0);
			digits[5].transform.localPosition = new Vector2 (0.5f, 0);
			digits[0].sprite = numbers[GetDigit(newCoins, 6)];
			digits[1].sprite = numbers[GetDigit(newCoins, 5)];
			digits[2].sprite = numbers[GetDigit(newCoins, 4)];
			digits[3].sprite = numbers[GetDigit(newCoins, 3)];
			digits[4].sprite = numbers[GetDigit(newCoins, 2)];
			digits[5].sprite = numbers[GetDigit(newCoins, 1)];
		}
	}

	int GetDigit(int number, int digit){
		// Digits count from 1 at the ones place. Example: 4732 with digit 3 gives 4732 / 100 = 47,
		// then 47 % 10 = 7.
		return ((number / (int)(Mathf.Pow(10, digit-1))) % 10);
	}

}
