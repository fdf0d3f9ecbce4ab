/*
 * Shares a cropped screenshot on Android. StartSharing first grants a bonus through
 * BonusPotatoFly. It then waits for the frame to finish and reads the screen rectangle spanned by
 * three marker objects into a texture. The texture is saved as a PNG under persistent data and
 * sent with localized subject and text through a send intent. Start picks Russian or default text
 * by system language, and a launched share sets the static _noMoreBonus flag.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public class Share : MonoBehaviour {

 	public bool _sendScreenshot;
	string currentSubject;
	string currentText;
	public string _subject;
	public string _subjectRus;
	public string _text;
	public string _textRus;

	public Sprite _sharedSprite;

	public GameObject _p0;
	public GameObject _p1;
	public GameObject _p2;

	public BonusPotatoFly _bonusPotato;

	public static bool _noMoreBonus;

	void Start(){
		if (Application.systemLanguage == SystemLanguage.Russian) {
			currentSubject = _subjectRus;
			currentText = _textRus;
		} else {
			currentSubject = _subject;
			currentText = _text;
		}
	}

	/// <summary>
	/// Builds an ACTION_SEND intent through JNI calls, adds the file URI, text, subject and PNG
	/// type, and starts it from Unity's current activity.
	/// </summary>
	void ShareScreenshot(string destination){
	
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");


		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		// The app's FileProvider gives a content URI for the saved file, and the read grant lets the
		// receiving app open it.
		AndroidJavaClass providerClass = new AndroidJavaClass ("androidx.core.content.FileProvider");
		AndroidJavaObject fileObject = new AndroidJavaObject ("java.io.File", destination);
		AndroidJavaObject uriObject = providerClass.CallStatic<AndroidJavaObject> ("getUriForFile", currentActivity, currentActivity.Call<string> ("getPackageName") + ".fileprovider", fileObject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject> ("addFlags", intentClass.GetStatic<int> ("FLAG_GRANT_READ_URI_PERMISSION"));
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), currentText);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), currentSubject);
		intentObject.Call<AndroidJavaObject> ("setType", "image/png");
		currentActivity.Call ("startActivity", intentObject);
		// Set once startActivity returns, whatever the user then does in the receiving app.
		_noMoreBonus = true;
	}

	public void StartSharing(){
		_bonusPotato.GetBonus ();
		StartCoroutine (TakeScreenShot ());
	}

	IEnumerator TakeScreenShot(){
		// ReadPixels needs the frame to be fully rendered, so the capture waits for the end of the
		// frame.
		yield return new WaitForEndOfFrame ();
		// Marker world positions are used directly as pixel coordinates: _p0 is the lower-left
		// corner, _p2 sets the right edge and _p1 the top. For example, _p0 at (100,200), _p2.x
		// 600 and _p1.y 500 give a 500x300 capture starting at pixel (100,200).
		int width = Mathf.RoundToInt(_p2.transform.position.x - _p0.transform.position.x);
		int height = Mathf.RoundToInt(_p1.transform.position.y - _p0.transform.position.y);
		Texture2D screenTexture = new Texture2D (width, height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect(_p0.transform.position.x,_p0.transform.position.y,width,height), 0, 0);
		screenTexture.Apply ();


		byte[] dataToSave = screenTexture.EncodeToPNG ();
		// The texture is destroyed once its PNG bytes exist, freeing its memory.
		Destroy (screenTexture);
		// The file name is fixed, so each share overwrites the previous image.
		string destination = Path.Combine (Application.persistentDataPath, "RocketManScreenShot.png");
		File.WriteAllBytes (destination, dataToSave);
		ShareScreenshot (destination);
	}

	/// <summary>
	/// Logs the same width and height the capture uses, which helps check marker placement.
	/// </summary>
	public void ScreenPoint(){
		float width = _p2.transform.position.x - _p0.transform.position.x;
		float height = _p1.transform.position.y - _p0.transform.position.y;
		print (width);
		print (height);
	}
}
