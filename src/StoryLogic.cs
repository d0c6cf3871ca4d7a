/*
 * Plays step-by-step guide stories as an overlay under UIParent. Start, or CreateStory3,
 * instantiates the prefab chosen by the StaticInfo guide flags. It caches the prefab's caption and
 * picture children by index, hides all but the first pair, and routes the prefab's button to
 * EZClick. Update then advances orderID every three seconds or on each click, revealing one more
 * pair per step, and at the end destroys the overlay and clears the flag. CreateStory12 shows a
 * separate pause overlay, which Update times out after three seconds by loading the Loading scene
 * with loadType 1.
 */
using UnityEngine;

public class StoryLogic : MonoBehaviour
{
	public GameObject UIParent;
	public GameObject story1;
	public GameObject story12;
	public GameObject story2;
	public GameObject story3;
	/// <summary>
	/// Holds the instantiated story overlay, or null when none is shown; DestoryStory and
	/// CreateStory12 both test it.
	/// </summary>
	private GameObject curStory;
	private GameObject picture1;
	private GameObject picture2;
	private GameObject picture3;
	private GameObject picture4;
	private GameObject caption1;
	private GameObject caption2;
	private GameObject caption3;
	private GameObject caption4;
	/// <summary>
	/// Current step of the active story; both EZClick and the three-second timer increment it.
	/// </summary>
	private int orderID;
	private float curOrderTime;
	/// <summary>
	/// Each stepN flag makes its reveal run only once, even though its step's branch runs every
	/// frame.
	/// </summary>
	private bool step1Pending = true;
	private bool step2Pending = true;
	private bool step3Pending = true;
	private bool step4Pending = true;
	/// <summary>
	/// Seconds each step stays before it advances on its own.
	/// </summary>
	private float changeTime = 3f;

	void Start ()
	{
		// Stays null if no guide flag is set; curStory is then null too, so the wiring below is
		// skipped.
		UIButton uiButton = null;
		// Flags are tested in order, so if several are set, story1 wins.
		if (StaticInfo.isGuideStory1) {
						curStory = (GameObject)Instantiate (story1);
						// Child indices must match the story1 prefab: captions are 0 to 2,
						// pictures 3 to 5, and the button is 6.
						picture1 = curStory.transform.GetChild (3).gameObject;
						picture2 = curStory.transform.GetChild (4).gameObject;
						picture2.SetActiveRecursively (false);
						picture3 = curStory.transform.GetChild (5).gameObject;
						picture3.SetActiveRecursively (false);
						caption1 = curStory.transform.GetChild (0).gameObject;
						caption2 = curStory.transform.GetChild (1).gameObject;
						caption2.SetActiveRecursively (false);
						
						caption3 = curStory.transform.GetChild (2).gameObject;
						caption3.SetActiveRecursively (false);

						uiButton = curStory.transform.GetChild (6).GetComponent<UIButton> ();
		} else if (StaticInfo.isGuideStory2) {
						curStory = (GameObject)Instantiate (story2);
						picture1 = curStory.transform.GetChild (3).gameObject;
						picture2 = curStory.transform.GetChild (4).gameObject;
						picture2.SetActiveRecursively (false);
						picture3 = curStory.transform.GetChild (5).gameObject;
						picture3.SetActiveRecursively (false);
						// In story2 the first two captions are children 1 and 0, the reverse of
						// story1.
						caption1 = curStory.transform.GetChild (1).gameObject;
						caption2 = curStory.transform.GetChild (0).gameObject;
						caption2.SetActiveRecursively (false);

						caption3 = curStory.transform.GetChild (2).gameObject;
						caption3.SetActiveRecursively (false);

						uiButton = curStory.transform.GetChild (6).GetComponent<UIButton> ();
		} else if (StaticInfo.isGuideStory3) {
						curStory = (GameObject)Instantiate (story3);
						// Story3 has four pairs: captions are children 0 to 3, pictures 4 to 7,
						// and the button is child 8.
						picture1 = curStory.transform.GetChild (4).gameObject;
						picture2 = curStory.transform.GetChild (5).gameObject;
						picture2.SetActiveRecursively (false);
						picture3 = curStory.transform.GetChild (6).gameObject;
						picture3.SetActiveRecursively (false);
						picture4 = curStory.transform.GetChild (7).gameObject;
						picture4.SetActiveRecursively (false);
						caption1 = curStory.transform.GetChild (0).gameObject;
						caption2 = curStory.transform.GetChild (1).gameObject;
						caption2.SetActiveRecursively (false);
						caption3 = curStory.transform.GetChild (2).gameObject;
						caption3.SetActiveRecursively (false);
						caption4 = curStory.transform.GetChild (3).gameObject;
						caption4.SetActiveRecursively (false);

						uiButton = curStory.transform.GetChild (8).GetComponent<UIButton> ();
		}
		if (curStory != null) {
						// EZClick is invoked by its name as a string, so renaming the method
						// breaks the click.
						uiButton.scriptWithMethodToInvoke = this;
						uiButton.methodToInvoke = "EZClick";
						// The overlay is placed 30 units toward negative z from UIParent before
						// parenting, and assigning the parent keeps that world position.
						curStory.transform.position = UIParent.transform.position + new Vector3 (0f, 0f, -30f);
						curStory.transform.parent = UIParent.transform;
		}
	}

	/// <summary>
	/// The orderID steps run in sequence. Step 0 waits while the first panel shows. Each later step
	/// reveals the next caption and picture once, guarded by its stepNPending flag, then waits. The last
	/// step tears the story down.
	/// </summary>
	void Update ()
	{
		if (StaticInfo.isGuideStory1) {
						if (orderID == 0) {
								// The check comes before the increment, so a step advances on the
								// first frame after 3 seconds have built up. A click raises
								// orderID without resetting curOrderTime, so after a click at 2
								// seconds the next step lasts only about 1 second.
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID == 1) {
								if (step1Pending) {
										step1Pending = false;
										caption1.animation.Play ("StoryFont2");
										caption2.SetActiveRecursively (true);
										picture2.SetActiveRecursively (true);
								}
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID == 2) {
								if (step2Pending) {
										step2Pending = false;
										caption2.animation.Play ("StoryFont2");
										caption3.SetActiveRecursively (true);
										picture3.SetActiveRecursively (true);
								}
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID >= 3) {
								// This branch runs every frame while orderID stays at 3 or more. Clearing
								// isGuideStory1 is what stops the repeats, so it must stay in this
								// branch.
								DestoryStory ();
								StaticInfo.isGuideStory1 = false;
								StaticInfo.IsGamePause = false;
								Camera.mainCamera.animation.Play ("ACT_Camera_Move01");
						}
		} else if (StaticInfo.isGuideStory2) {
						if (orderID == 0) {
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID == 1) {
								if (step1Pending) {
										step1Pending = false;
										caption1.animation.Play ("StoryFont2");
										caption2.SetActiveRecursively (true);
										picture2.SetActiveRecursively (true);
								}
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID == 2) {
								if (step2Pending) {
										step2Pending = false;
										caption2.animation.Play ("StoryFont2");
										caption3.SetActiveRecursively (true);
										picture3.SetActiveRecursively (true);
								}
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID >= 3) {
								// This ends like story1: clearing isGuideStory2 stops this branch
								// from repeating.
								DestoryStory ();
								StaticInfo.isGuideStory2 = false;
								StaticInfo.IsGamePause = false;
								Camera.mainCamera.animation.Play ("ACT_Camera_Move01");
						}
		} else if (StaticInfo.isGuideStory3) {
						if (orderID == 0) {
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID == 1) {
								if (step1Pending) {
										step1Pending = false;
										caption1.animation.Play ("StoryFont2");
										caption2.SetActiveRecursively (true);
										picture2.SetActiveRecursively (true);
								}
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID == 2) {
								if (step2Pending) {
										step2Pending = false;
										caption2.animation.Play ("StoryFont2");
										caption3.SetActiveRecursively (true);
										picture3.SetActiveRecursively (true);
								}
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID == 3) {
								if (step3Pending) {
										step3Pending = false;
										caption3.animation.Play ("StoryFont2");
										caption4.SetActiveRecursively (true);
										picture4.SetActiveRecursively (true);
								}
								if (curOrderTime >= changeTime) {
										curOrderTime = 0f;
										orderID++;
								}
								curOrderTime += Time.deltaTime;
						} else if (orderID >= 4) {
								DestoryStory ();
								StaticInfo.isGuideStory3 = false;
								// Swaps the shown prefab for a fresh cover prefab held by
								// LeavePrefabs. This needs objects named LeavePrefabs and
								// AudioControlUI in the scene.
								LeavePrefabs leavePrefabs = GameObject.Find ("LeavePrefabs").GetComponent<LeavePrefabs> ();
								Destroy (leavePrefabs.curPrefabs);
								GameObject cover = (GameObject)Instantiate (leavePrefabs.coverPrefabs);
								// Naming the clone here stops it from keeping the prefab name with
								// (Clone) added.
								cover.name = "CoverPrefabs";
								leavePrefabs.curPrefabs = cover;
								leavePrefabs.UIFixer (cover);
								GameObject.Find ("AudioControlUI").GetComponent<AudioControlUI> ().StopAll ();
						}
		} else if (StaticInfo.isGuideStory12) {
						// Unlike the story steps, this timer increments before the check and uses
						// a fixed 3 seconds rather than changeTime.
						curOrderTime += Time.deltaTime;
						if (curOrderTime >= 3f) {
								StaticInfo.isGuideStory12 = false;
								// Restores normal time scale and clears the scene music before the
								// Loading scene, which loadType 1 sends on to EndCount.
								Time.timeScale = 1f;
								StaticInfo.ScenesMusic = null;
								LoadingInit.loadType = 1;
								StaticInfo.IsGamePause = false;
								Application.LoadLevel ("Loading");
						}
		}
	}

	void EZClick ()
	{
		// Clicks past the last step push orderID beyond it; the last step's branch takes any
		// higher value too.
		orderID++;
	}

	/// <summary>
	/// Calling this again with no overlay does nothing, because curStory is set to null after
	/// Destroy.
	/// </summary>
	public void DestoryStory ()
	{
		if (curStory != null) {
						Destroy (curStory);
						curStory = null;
		}
	}

	public void CreateStory12 ()
	{
		// The pause is set even when an overlay already exists, but the flag and a new overlay are
		// set only when curStory is null.
		StaticInfo.IsGamePause = true;
		if (curStory == null) {
						// Story12's prefab gets no button wiring, so its branch in Update ends
						// only on the timer.
						curStory = (GameObject)Instantiate (story12);
						curStory.transform.position = UIParent.transform.position + new Vector3 (0f, 0f, -30f);
						curStory.transform.parent = UIParent.transform;
						StaticInfo.isGuideStory12 = true;
		}
	}

	/// <summary>
	/// The state fields are not reset here, so orderID, curOrderTime and the stepNPending flags keep any
	/// earlier values. On a fresh component the story starts at step 0.
	/// </summary>
	public void CreateStory3 ()
	{
		// Setting the flag first makes Update run the story3 branch from the next frame.
		StaticInfo.isGuideStory3 = true;
		UIButton uiButton = null;
		if (StaticInfo.isGuideStory3) {
						curStory = (GameObject)Instantiate (story3);
						picture1 = curStory.transform.GetChild (4).gameObject;
						picture2 = curStory.transform.GetChild (5).gameObject;
						picture2.SetActiveRecursively (false);
						picture3 = curStory.transform.GetChild (6).gameObject;
						picture3.SetActiveRecursively (false);
						picture4 = curStory.transform.GetChild (7).gameObject;
						picture4.SetActiveRecursively (false);
						caption1 = curStory.transform.GetChild (0).gameObject;
						caption2 = curStory.transform.GetChild (1).gameObject;
						caption2.SetActiveRecursively (false);
						caption3 = curStory.transform.GetChild (2).gameObject;
						caption3.SetActiveRecursively (false);
						caption4 = curStory.transform.GetChild (3).gameObject;
						caption4.SetActiveRecursively (false);

						uiButton = curStory.transform.GetChild (8).GetComponent<UIButton> ();
		}
		if (curStory != null) {
						uiButton.scriptWithMethodToInvoke = this;
						uiButton.methodToInvoke = "EZClick";
						curStory.transform.position = UIParent.transform.position + new Vector3 (0f, 0f, -30f);
						curStory.transform.parent = UIParent.transform;
		}
	}
}
