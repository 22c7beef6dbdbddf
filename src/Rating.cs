/*
 * Drives a rating prompt: yes swaps to a second panel, and rating opens the store page and saves
 * the rating key.
 */
using UnityEngine;

public class Rating : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClickYes()
    {
        // Hides the question (child 0) and shows the follow-up (child 1).
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void ClickNo()
    {
        gameObject.SetActive(false);
    }

    public void Ratingt()
    {
        gameObject.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.obrano.runandgun");
        // The key is saved only on this path; declining stores nothing.
        PlayerPrefs.SetInt("rating", 1);
    }

    public void NotRating()
    {
        gameObject.SetActive(false);
    }
}
