using UnityEngine;

/// <summary>
/// Plain singleton shared by all scenes; it is created on first use.
/// </summary>
public class GameManager {

	private GameManager(){}//Constructors

	private static GameManager instance;//Declarations
	public static GameManager Instance{//properties
		get
		{
			// It is not thread-safe; access it only from the main thread.
			if(instance==null)
			{
				instance=new GameManager();
			}
			return instance;
		}
	}
	/// <summary>
	/// Nothing saves these fields, so they return to their defaults each time the app starts.
	/// </summary>
	public int ToolId;//Id for Tools to Show Tools in Customisation Scene
	public int ChracterId;//Id for Chracter to Change in Customisation Scene
	public int LevelId;//Gives the Button Id From Selection Scene
	public bool isLiner=true;//Checks if Lip Liner Works
	public bool isLipstickDone;//Checks if Lipstick is Done
	public bool isLinerDone;//Checks if Lip Liner is Done
	public bool isShinerDone;//Checks if Lip Shiner is Done
	public bool isLipsStick;//Checks if Lipstick for Spawning this Item or Not
	public bool isShiner;//Checks if shiner for Spawning this Item or Not
	public bool isShowAd;//Show Ad When This Is True 
	public bool isFromMain;//Checks to If Scene Is Loaded From Main
	public bool IsHome;//Checks to If Scene Is Loaded From Customize
	/// <summary>
	/// Tool scripts read this to decide whether to play their sounds.
	/// </summary>
	public bool isMute;//Conder For Mute Sound
}
