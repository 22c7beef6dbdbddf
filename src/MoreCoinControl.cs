/*
 * Buttons of the more-coins popup: either yes button opens a shop through MainMenu or UIControler,
 * and no sets Boost.reset. Each one hides the popup.
 */
using UnityEngine;
public class MoreCoinControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
	public void Yes_btn()
	{
		FindObjectOfType<MainMenu> ().Shop ();
		gameObject.SetActive (false);
	}
	public void Yes_btn2()
	{
		FindObjectOfType<UIControler> ().Shop ();
		gameObject.SetActive (false);
	}
	public void No_btn()
	{
		gameObject.SetActive (false);
		Boost.reset = true;
	}
}
