/*
 * Keeps one checkpoint of CHK_POINT_OBJ active at a time and steps through them in array order.
 * Setting the static Change_POINT to 1 requests an advance; Update clears the flag and advances
 * once. Passing the last checkpoint sets PlayArea.CHK_LEVEL_Complete, and each pass adds 200 to
 * TOTAL_DRIFT_COIN and plays the point sound if a SOUND object exists.
 */
using UnityEngine;

public class CheckPoint_PLUS : MonoBehaviour {

	public GameObject[] CHK_POINT_OBJ;

	private int POINT_INDEX;
	public static int Current_Point, Total_Point;
	public static int Change_POINT = 0;

	void Start () {

		POINT_INDEX = 0;

		// 모든 체크포인트 비활성화
		for (int i = 0; i < CHK_POINT_OBJ.Length; i++) {
			CHK_POINT_OBJ[i].SetActive(false);
		}

		// 첫번째 체크포인트 활성화
		CHK_POINT_OBJ[POINT_INDEX].SetActive(true);
		Total_Point = CHK_POINT_OBJ.Length;

	}

	/// <summary>
	/// Every enable restarts at the first checkpoint, and Start repeats the same reset; both need
	/// at least one entry in CHK_POINT_OBJ.
	/// </summary>
	void OnEnable() {

		POINT_INDEX = 0;

		// 모든 체크포인트 비활성화
		for (int i = 0; i < CHK_POINT_OBJ.Length; i++) {
			CHK_POINT_OBJ[i].SetActive(false);
		}

		// 첫번째 체크포인트 활성화
		CHK_POINT_OBJ[POINT_INDEX].SetActive(true);
		Total_Point = CHK_POINT_OBJ.Length;

	}


	// Update is called once per frame
	void Update () {

		if(Change_POINT == 1) {
			Change_POINT = 0;
			Add_NEW_POINT();
		}

	}

	void Add_NEW_POINT() {
				
		if(POINT_INDEX < CHK_POINT_OBJ.Length) {
			if(POINT_INDEX < CHK_POINT_OBJ.Length-1) {
				CHK_POINT_OBJ[POINT_INDEX].SetActive(false);
				POINT_INDEX++;
				CHK_POINT_OBJ[POINT_INDEX].SetActive(true);
				Current_Point = POINT_INDEX;
			} else {
				CHK_POINT_OBJ[POINT_INDEX].SetActive(false);
				Debug.Log("LVL COMPLETE...");
				PlayArea.CHK_LEVEL_Complete = 1;
				// Current_Point becomes the array length, e.g. 5 for five checkpoints, while
				// POINT_INDEX stays at 4.
				Current_Point = CHK_POINT_OBJ.Length;
			}
            PlayerPrefs.SetInt("TOTAL_DRIFT_COIN", PlayerPrefs.GetInt("TOTAL_DRIFT_COIN") + 200);

            GameObject SoundScript_Object = GameObject.Find("SOUND");
            if (SoundScript_Object)
            {
                SoundScript_Object.GetComponent<Sound_Manager>().PointCollect_Sound();
            }
        }
	}

}
