using UnityEngine;

public class SceneManager : MonoBehaviour
{

	private DayNightCycle dayNight;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (dayNight == null) {
			dayNight = (DayNightCycle)FindObjectOfType(typeof(DayNightCycle));
		}

		if (Network.isServer && dayNight){
			// Every frame the server pushes its day timer to all other peers, which overwrite
			// theirs in dayTimeUpdate.
			gameObject.networkView.RPC ("dayTimeUpdate", RPCMode.Others, dayNight.Timer);
		}
	}

	/// <summary>
	/// Day time update.
	/// </summary>
	/// <param name="time">Time.</param>
	[RPC]
	private void dayTimeUpdate(float time)
	{
		if (dayNight){
			dayNight.Timer = time;
		}
	}
}
