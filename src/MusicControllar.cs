/*
 * Keeps a single instance that survives scene loads; any later copy destroys its own GameObject in
 * Awake.
 */
using UnityEngine;

public class MusicControllar : MonoBehaviour {

	public static MusicControllar Instance;

	// Use this for initialization
	void Awake () {
		InstantiateController();

	}

	void InstantiateController(){
		if (Instance == null){
			Instance = this;
			DontDestroyOnLoad(this);
		}else if (this != Instance){
			Destroy(gameObject);
		}
	}
}
