/*
 * Runs the title menu as three screens chosen by isplay, issel and isquit: title, character select
 * and quit confirmation. OnGUI draws the current screen and handles its buttons. Update handles
 * Escape and, on the select screen, mouse clicks raycast at the four character models. A click
 * adds that character to a two-slot pick list and pulses its animator's step flag. Once both slots
 * are filled, Next saves them to PlayerPrefs as inner and outer and loads the play level. The
 * music and sound prefs use 0 for on.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class main_menu : MonoBehaviour
{
	public GameObject chars1;

	public GameObject chars2;

	public GameObject chars3;

	public GameObject chars4;

	/// <summary>
	/// Reference resolution the GUI layout is written for; OnGUI scales from it to the real screen.
	/// </summary>
	private float native_width;

	private float native_height;

	/// <summary>
	/// Exactly one of isplay, issel and isquit is true after each transition shown here, and Start
	/// begins on the title screen.
	/// </summary>
	private bool isplay;

	private bool issel;

	private bool isquit;

	public GUIStyle play;

	public GUIStyle next;

	public GUIStyle back;

	public GUIStyle s_on;

	public GUIStyle s_off;

	public GUIStyle m_on;

	public GUIStyle m_off;

	public GUIStyle yes;

	public GUIStyle no;

	/// <summary>
	/// Names of the chosen characters, null until chosen; their order becomes the inner and outer
	/// assignment when Next is pressed.
	/// </summary>
	private string first_pick;

	private string second_pick;

	public Texture title;

	public Texture sel;

	public Texture quit_bg;

	public AudioClip bg_music;

	public AudioClip click_sound;

	public GameObject chars;

	public Animator alexis;

	public Animator mia;

	public Animator justin;

	public Animator vincent;

	public GameObject alexis_glow;

	public GameObject mia_glow;

	public GameObject vincent_glow;

	public GameObject justin_glow;

	public main_menu()
	{
		native_width = 1280f;
		native_height = 800f;
	}

	public virtual void Start()
	{
		Time.timeScale = 1f;
		isplay = true;
		chars.SetActive(false);
		// Music plays unless the pref is 1; an unset pref reads as 0, so music is on by default.
		if (PlayerPrefs.GetInt("music") == 0)
		{
			audio.loop = true;
			audio.clip = bg_music;
			audio.Play();
		}
	}

	public virtual void Update()
	{
		// Each block pairs a model holder with an animator: chars1 with Justin, chars4 with Mia,
		// chars2 with Alexis and chars3 with Vincent. An unpicked character whose local z is below
		// -18 gets a back pulse.
		if (first_pick != "Justin" && second_pick != "Justin")
		{
			if (!(chars1.transform.localPosition.z >= -18f))
			{
				justin.SetBool("back", true);
				StartCoroutine(back_false(justin));
			}
		}
		if (first_pick != "Mia" && second_pick != "Mia")
		{
			if (!(chars4.transform.localPosition.z >= -18f))
			{
				mia.SetBool("back", true);
				StartCoroutine(back_false(mia));
			}
		}
		if (first_pick != "Alexis" && second_pick != "Alexis")
		{
			if (!(chars2.transform.localPosition.z >= -18f))
			{
				alexis.SetBool("back", true);
				StartCoroutine(back_false(alexis));
			}
		}
		if (first_pick != "Vincent" && second_pick != "Vincent")
		{
			if (!(chars3.transform.localPosition.z >= -18f))
			{
				vincent.SetBool("back", true);
				StartCoroutine(back_false(vincent));
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Picking works only on the select screen and only for a character in neither slot, so
			// one character can't fill both.
			if (Physics.Raycast(ray, out hit, 200f))
			{
				if (hit.collider.gameObject.name.Equals("Justin") && issel && first_pick != "Justin" && second_pick != "Justin")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					// The two picks act as a queue of two: a third pick drops the oldest, so
					// picking Justin, Mia, then Alexis leaves first_pick = Mia and second_pick =
					// Alexis.
					if (first_pick == null)
					{
						first_pick = "Justin";
					}
					else if (second_pick == null)
					{
						second_pick = "Justin";
					}
					else
					{
						first_pick = second_pick;
						second_pick = "Justin";
					}
					justin.SetBool("step", true);
					StartCoroutine(step_false(justin));
				}
				else if (hit.collider.gameObject.name.Equals("Mia") && issel && first_pick != "Mia" && second_pick != "Mia")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					if (first_pick == null)
					{
						first_pick = "Mia";
					}
					else if (second_pick == null)
					{
						second_pick = "Mia";
					}
					else
					{
						first_pick = second_pick;
						second_pick = "Mia";
					}
					mia.SetBool("step", true);
					StartCoroutine(step_false(mia));
				}
				else if (hit.collider.gameObject.name.Equals("Alexis") && issel && first_pick != "Alexis" && second_pick != "Alexis")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					if (first_pick == null)
					{
						first_pick = "Alexis";
					}
					else if (second_pick == null)
					{
						second_pick = "Alexis";
					}
					else
					{
						first_pick = second_pick;
						second_pick = "Alexis";
					}
					alexis.SetBool("step", true);
					StartCoroutine(step_false(alexis));
				}
				else if (hit.collider.gameObject.name.Equals("Vincent") && issel && first_pick != "Vincent" && second_pick != "Vincent")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					if (first_pick == null)
					{
						first_pick = "Vincent";
					}
					else if (second_pick == null)
					{
						second_pick = "Vincent";
					}
					else
					{
						first_pick = second_pick;
						second_pick = "Vincent";
					}
					vincent.SetBool("step", true);
					StartCoroutine(step_false(vincent));
				}
			}
		}
		// Escape steps back one screen: title opens the quit dialog, select returns to the title
		// and hides the models, and the quit dialog returns to the title.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (PlayerPrefs.GetInt("sound") == 0)
			{
				audio.PlayOneShot(click_sound);
			}
			if (isplay)
			{
				isquit = true;
				isplay = false;
			}
			else if (issel)
			{
				SendMessage("ir");
				issel = false;
				isplay = true;
				chars.SetActive(false);
			}
			else if (isquit)
			{
				isquit = false;
				isplay = true;
			}
		}
	}

	/// <summary>
	/// Holds the flag true for 0.1 seconds, then clears it, so the animator sees a short pulse;
	/// back_false does the same for back.
	/// </summary>
	public virtual IEnumerator step_false(Animator anim)
	{
		yield return new WaitForSeconds(0.1f);
		anim.SetBool("step", false);
	}

	public virtual IEnumerator back_false(Animator anim)
	{
		yield return new WaitForSeconds(0.1f);
		anim.SetBool("back", false);
	}

	public virtual void OnGUI()
	{
		// Every rect below is in 1280x800 units; on a 1920x1200 screen both scales are 1.5, so the
		// play button at x 430 lands at pixel 645.
		float scaleX = Screen.width / native_width;
		float scaleY = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		if (isplay)
		{
			// Centers on x 640, half the reference width; the width is halved with integer
			// division.
			GUI.DrawTexture(new Rect(640 - title.width / 2, 10f, title.width, title.height), title);
			if (GUI.Button(new Rect(430f, 510f, 420f, 147f), string.Empty, play))
			{
				SendMessage("ci");
				if (PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);
				}
				issel = true;
				isplay = false;
				chars.SetActive(true);
			}
			// Each toggle draws its on or off style from the current pref and flips the pref when
			// pressed; turning music on restarts the clip with looping.
			if (PlayerPrefs.GetInt("music") == 0)
			{
				if (GUI.Button(new Rect(1120f, 50f, 140f, 140f), string.Empty, m_on))
				{
					PlayerPrefs.SetInt("music", 1);
					audio.Stop();
				}
			}
			else if (GUI.Button(new Rect(1120f, 50f, 140f, 140f), string.Empty, m_off))
			{
				PlayerPrefs.SetInt("music", 0);
				audio.loop = true;
				audio.clip = bg_music;
				audio.Play();
			}
			if (PlayerPrefs.GetInt("sound") == 0)
			{
				if (GUI.Button(new Rect(1120f, 220f, 140f, 140f), string.Empty, s_on))
				{
					PlayerPrefs.SetInt("sound", 1);
				}
			}
			else if (GUI.Button(new Rect(1120f, 220f, 140f, 140f), string.Empty, s_off))
			{
				PlayerPrefs.SetInt("sound", 0);
			}
		}
		else if (issel)
		{
			GUI.DrawTexture(new Rect(640 - sel.width / 2, 10f, sel.width, sel.height), sel);
			if (GUI.Button(new Rect(10f, 650f, 218f, 103f), string.Empty, back))
			{
				SendMessage("ir");
				if (PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);
				}
				issel = false;
				isplay = true;
				chars.SetActive(false);
			}
			// Next is drawn only once both slots are filled.
			if (first_pick != null && second_pick != null && GUI.Button(new Rect(1050f, 650f, 218f, 103f), string.Empty, next))
			{
				if (PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);
				}
				Debug.Log(first_pick);
				Debug.Log(second_pick);
				PlayerPrefs.SetString("inner", first_pick);
				PlayerPrefs.SetString("outer", second_pick);
				Application.LoadLevel("play");
			}
		}
		else if (isquit)
		{
			// Centers the quit background on 640 by 400, the reference midpoint.
			GUI.DrawTexture(new Rect(640 - quit_bg.width / 2, 400 - quit_bg.height / 2, quit_bg.width, quit_bg.height), quit_bg);
			if (GUI.Button(new Rect(400f, 400f, 200f, 174f), string.Empty, yes))
			{
				Application.Quit();
			}
			if (GUI.Button(new Rect(704f, 400f, 200f, 174f), string.Empty, no))
			{
				if (PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);
				}
				isquit = false;
				isplay = true;
			}
		}
	}
}
