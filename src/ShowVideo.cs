using UnityEngine;

public class ShowVideo : MonoBehaviour
{
	int unlock;
	public static ShowVideo _showVideo;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void unLocked()
	{
		// Each completed video raises unlockedLevelIndex by one. With ggtype 0 or pay_noad this
		// happens immediately.
		ADManager._instance.showVideo(() =>
		{
			print("观看视频解锁一个关卡");

			unlock = PlayerPrefs.GetInt("unlockedLevelIndex") + 1;
			PlayerPrefs.SetInt("unlockedLevelIndex", unlock);

		}, null);
	}
}
