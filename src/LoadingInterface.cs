/*
 * Shows one random entry of tipsOnLoading on load; the integer Random.Range excludes its upper
 * bound, so any index from 0 to Length - 1 can be picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingInterface : MonoBehaviour {



	public Text tipsText;

	public string[] tipsOnLoading;

	void Awake () {

		tipsText.text = tipsOnLoading [Random.Range (0, tipsOnLoading.Length)];
	}
}
