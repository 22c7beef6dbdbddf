/*
 * Shares a screenshot through an Android send intent and grants 100 coins for it. ButtonShare
 * starts the coroutine only while isProcessing is false, so taps during a running share are
 * ignored. The coroutine captures the screen and saves it as a PNG under persistentDataPath.
 * Outside the editor, it then puts the file URI into an ACTION_SEND intent and starts it from the
 * current Unity activity. Finally it disables the share button and pays the reward.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
public class ShareFB : MonoBehaviour {

	private bool isProcessing = false;
	public Button sharebtn;
	public void ButtonShare()
	{
		if( !isProcessing  ) {
			StartCoroutine( ShareScreenshot() );
		}
		
	}
	
	
	public IEnumerator ShareScreenshot() {
		isProcessing = true;
		
		// ReadPixels must run after the frame is rendered, hence the wait for the end of the
		// frame.
		yield return new WaitForEndOfFrame();
		
		
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// Only the PNG bytes are needed from here on, so the texture is destroyed at once.
		Destroy(screenTexture);
		
		// The file is named from local time down to the second, with a ".png" suffix.
		string destination = Path.Combine(Application.persistentDataPath,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);
		
		if(!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND") );
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination );
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Dead Slash");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity",intentObject);
		}
		
		
		// The reward is paid once the intent is started, not when a share completes. In the editor
		// only the file is written, and the reward still applies.
		sharebtn.interactable = false;
		Data.AddValue ("coin", 100);
		FindObjectOfType<UIControler>().CoinEff(100, new Vector3(0,0,0));
		isProcessing = false;
	}
}
