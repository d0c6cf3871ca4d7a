using UnityEngine;


/// <summary>
/// Shows a pause screen when the app is suspended and resumes on a tap. It either runs on the
/// camera, or in handlePauseBrain mode it also freezes time scale.
/// </summary>
public class PauseMenu : MonoBehaviour {
	
	public bool handlePauseBrain;
	
	public bool handlePauseScreen = true;
	
	
	public GameObject font;
	
	public float farClip = 1;
	
	private bool pauseFlag;
	
	private float savedFarClip;
	private float savedTimeScale;

	public GameObject tempBack;

	public bool isInJFD = false;
	
	public bool isPasued
	{
		get
		{
			return pauseFlag;
		}
	}
	
	
	void Awake()
	{
		// While the app is in the background, the game stops updating instead of running on.
		Application.runInBackground = false;
	}
	
	
	void Start () {
		// In brain mode, this copy does not create the texts; it expects the "pauseText" objects
		// to come from a camera instance, because they are looked up by name.
		if(handlePauseBrain)
		{
			//帮摄像机处理暂停
			if(tempBack != null)
			{
				tempBack.SetActiveRecursively(false);
			}

			return;
		}
		//脚本挂在摄像机上
		
		Camera cam = transform.GetComponent<Camera>();
		GameObject obj = null;
		SpriteText txt=null;
		
		//初始化提示暂停的文字
		obj = (GameObject)Instantiate(font);
		obj.name = "pauseText";
		obj.transform.parent = cam.transform;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localPosition = new Vector3(0, 0, 0.5f);
		txt = obj.GetComponent<SpriteText>();
		txt.removeUnsupportedCharacters = false;
		txt.anchor = SpriteText.Anchor_Pos.Middle_Center;
		txt.Hide(true);
		txt.CharacterSpacing = 1;
		txt.pixelPerfect = true;
		txt.Text = "游戏暂停";

		
		//初始化点击继续的文字
		obj = (GameObject)Instantiate(font);
		obj.name = "pauseText1";
		obj.transform.parent = cam.transform;
		obj.transform.localEulerAngles = Vector3.zero;
		// An orthographic size over 100 is treated as a pixel-scaled camera, so the "continue"
		// text is placed in pixel units; otherwise world units are used.
		if(cam.orthographicSize > 100)
		{
			obj.transform.localPosition = new Vector3(-460, -320f, 0.5f);
		}
		else
		{
			obj.transform.localPosition = new Vector3(-22, -15, 0.5f);
		}
		txt = obj.GetComponent<SpriteText>();
		txt.removeUnsupportedCharacters = false;
		txt.anchor = SpriteText.Anchor_Pos.Middle_Center;
		txt.Hide(true);
		txt.CharacterSpacing = 1;
		txt.pixelPerfect = true;
		txt.Text = "继续游戏";
	}
	
	void Update () {

		// While isInJFD is set, pausing and resuming are both skipped.
		if(isInJFD)
		{
			return;
		}

		if(pauseFlag)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Input.touchCount == 1)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						Vector3 tp = Input.GetTouch(0).position;
						// On Android, only a single touch inside the 250x250 pixel square at the
						// bottom-left corner resumes the game.
						if(tp.x > 0 && tp.x < 250 && tp.y > 0 && tp.y < 250)
						{
							Camera cam = transform.GetComponent<Camera>();
							// Restores the values stored at pause time, so resume must only follow
							// a pause.
							cam.farClipPlane = savedFarClip;
							cam.transform.localEulerAngles = new Vector3(0,0,0);
							if(handlePauseBrain)
							{
								if(tempBack != null)
								{
									tempBack.SetActiveRecursively(false);
								}

								Time.timeScale = savedTimeScale;
							}
							if(handlePauseScreen)
							{
								SpriteText txt=null;
								txt = GameObject.Find("pauseText").GetComponent<SpriteText>();
								txt.Hide(true);

								txt = GameObject.Find("pauseText1").GetComponent<SpriteText>();
								txt.Hide(true);
							}
							
							pauseFlag = false;
						}
					}
				}
			}
			else
			{
				if(Input.GetButtonUp("Fire1"))
				{
					Camera cam = transform.GetComponent<Camera>();
					cam.farClipPlane = savedFarClip;
					cam.transform.localEulerAngles = new Vector3(0,0,0);
					if(handlePauseBrain)
					{

						if(tempBack != null)
						{
							tempBack.SetActiveRecursively(false);
						}

						Time.timeScale = savedTimeScale;
					}
					if(handlePauseScreen)
					{
						SpriteText txt=null;
						txt = GameObject.Find("pauseText").GetComponent<SpriteText>();
						txt.Hide(true);

						txt = GameObject.Find("pauseText1").GetComponent<SpriteText>();
						txt.Hide(true);
					}
					
					pauseFlag = false;
				}
			}
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{

		if(isInJFD)
		{
			return;
		}

		if(!pauseStatus)
		{
			return;
		}

		// The guard stops a second suspend from overwriting the stored clip and time scale with
		// already-paused values.
		if(pauseFlag == false)
		{
			pauseFlag = true;
			
			Camera cam = transform.GetComponent<Camera>();
			savedFarClip = cam.farClipPlane;
			// The camera is turned 180 degrees and its far clip cut so the scene disappears behind
			// the pause text.
			cam.farClipPlane = farClip;
			cam.transform.localEulerAngles = new Vector3(0,180,0);
			
			if(handlePauseScreen)
			{
				SpriteText txt=null;
				txt = GameObject.Find("pauseText").GetComponent<SpriteText>();
				txt.Hide(false);
				txt.SetCamera(cam);
				
				txt = GameObject.Find("pauseText1").GetComponent<SpriteText>();
				txt.Hide(false);
				txt.SetCamera(cam);
			}
			
			if(handlePauseBrain)
			{
				savedTimeScale = Time.timeScale;
				Time.timeScale = 0f;

				if(tempBack != null)
				{
					tempBack.SetActiveRecursively(true);
				}
			}
		}
	}
}
