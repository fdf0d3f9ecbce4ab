// Plain stand-ins for services that are not rebuilt: Google Play Games sign-in and achievements
// (Social), AdMob interstitials (GoogleMobileAds.Api) and the Android Java bridge. They sign a
// stand-in user in, and print what would be reported, shown or called.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Social
	{
		public class LocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		public static LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("achievement: " + achievementID);
			callback(true);
		}
	}

	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }

		public void Call(string methodName, params object[] args) { Result<object>(methodName, args); }

		protected T Result<T>(string member, object[] args)
		{
			Debug.Log("android: " + className + "." + member + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")");
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T);
		}

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }

		/// <summary>A static field: a string field gives its qualified name, an object one a handle, a number 0.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T).IsValueType) return default(T);
			object value = typeof(T) == typeof(string) ? className + "." + fieldName : (object)new AndroidJavaObject(className + "." + fieldName);
			return (T)value;
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Activate() { return new PlayGamesPlatform(); }
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		public void Show() { UnityEngine.Debug.Log("ad: interstitial " + adUnitId); }

		public void Destroy() { loaded = false; }
	}
}
