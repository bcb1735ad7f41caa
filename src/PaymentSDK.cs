/*
 * Wraps static methods of a Java payment class through Unity's Android bridge, as a lazily created
 * singleton. initPaymentSDK must run first, because it creates mJavaClass and passes the current
 * activity to onCreate. Every later method calls through mJavaClass. Calls that need the activity
 * fetch UnityPlayer.currentActivity each time, and using blocks dispose the bridge proxies.
 */
using UnityEngine;

public class PaymentSDK
{
	private static PaymentSDK mInstance = null;
	private AndroidJavaClass mJavaClass;
	/// <summary>
	/// Set before the Java objects are created, so a second call returns even if the first one
	/// threw.
	/// </summary>
	private bool isCreated = false;

	private PaymentSDK()
	{
	}

	public static PaymentSDK getInstance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new PaymentSDK();
			}
			return mInstance;
		}
	}

	public void initPaymentSDK()
	{
		if (isCreated)
		{
			// if already created, will return
			Debug.Log("already created");
			return;
		}
		isCreated = true;
		mJavaClass = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("onCreate", jobj);
			}
		}
	}

	public void doCharge(int chargeIndex)
	{
		mJavaClass.CallStatic("doCharge", chargeIndex);
	}

	/// <summary>
	/// channel 为计费失败的表现形式 软计费0 硬计费1
	/// </summary>
	/// <param name="chargeIndex"></param>
	/// <param name="channel"></param>
	public void doCharge(int chargeIndex, string channel)
	{
		mJavaClass.CallStatic("doCharge", chargeIndex, channel);
	}

	/// <summary>
	/// Asks the Java side for the outcome of the charge started with the same index.
	/// </summary>
	public int getResult(int chargeIndex)
	{
		return mJavaClass.CallStatic<int>("getResult", chargeIndex);
	}

	public void exitGame()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("exitGame", jobj);
			}
		}
	}

	public bool haveMoreGame()
	{
		return mJavaClass.CallStatic<bool>("haveMoreGame");
	}

	public void pause()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("pause", jobj);
			}
		}
	}

	public void startMoreGame()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("startMoreGame", jobj);
			}
		}
	}

	#region Not use
	public bool isMusic()
	{
		return mJavaClass.CallStatic<bool>("isMusicon");
	}

	public void setHandleName(string name)
	{
		mJavaClass.CallStatic("setHandleName", name);
	}
	#endregion

	public bool isHavaInternet()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return mJavaClass.CallStatic<bool>("IsHaveInternet", jobj);
			}
		}
	}

	public bool isCT()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return mJavaClass.CallStatic<bool>("isCT");
			}
		}
	}

	private string GetPhoneCardSymbol()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return mJavaClass.CallStatic<string>("getPcardType", jobj);
			}
		}
	}

	/// <summary>
	/// Calls into Java on every read and is true only for an exact "CU".
	/// </summary>
	public bool IsCUCard
	{
		get { return GetPhoneCardSymbol() == "CU"; }
	}

	public void initOperator()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("initOperator", jobj);
			}
		}
	}

	public void setMobileNet()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Always passes true as the second argument.
				mJavaClass.CallStatic("setMobileNet", jobj, true);
			}
		}
	}

	public string GetPayType()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return mJavaClass.CallStatic<string>("getPayType");
			}
		}
	}

	public bool GetBwc()
	{
		using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return mJavaClass.CallStatic<bool>("getBwc");
			}
		}
	}
}
