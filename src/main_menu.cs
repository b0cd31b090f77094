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

	private float native_width;

	private float native_height;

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

	private string fname;

	private string lname;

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
		// Reset in case an earlier scene left time paused, since the tap animations wait on scaled
		// time.
		Time.timeScale = 1f;
		isplay = true;
		chars.SetActive(false);
		// PlayerPrefs.GetInt returns 0 for a missing key, so music and sound both start on; 0
		// means on and 1 means off throughout.
		if (PlayerPrefs.GetInt("music") == 0)
		{
			audio.loop = true;
			audio.clip = bg_music;
			audio.Play();
		}
	}

	public virtual void Update()
	{
		// Each character not among the two picks is told to step back once it has moved in past z
		// = -18; the flag is cleared 0.1 s later by back_false.
		if (fname != "Justin" && lname != "Justin")
		{
			if (!(chars1.transform.localPosition.z >= -18f))
			{
				justin.SetBool("back", true);
				StartCoroutine(back_false(justin));
			}
		}
		if (fname != "Mia" && lname != "Mia")
		{
			if (!(chars4.transform.localPosition.z >= -18f))
			{
				mia.SetBool("back", true);
				StartCoroutine(back_false(mia));
			}
		}
		if (fname != "Alexis" && lname != "Alexis")
		{
			if (!(chars2.transform.localPosition.z >= -18f))
			{
				alexis.SetBool("back", true);
				StartCoroutine(back_false(alexis));
			}
		}
		if (fname != "Vincent" && lname != "Vincent")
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
			RaycastHit hit = default(RaycastHit);
			if (Physics.Raycast(ray, out hit, 200f))
			{
				// Clicks only count on the select screen, and a character already picked is
				// ignored so the same one can't fill both slots.
				if (((Component)hit.collider).gameObject.name.Equals("Justin") && issel && fname != "Justin" && lname != "Justin")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					// The two picks act as a queue of two: a third pick drops the oldest, so
					// picking Justin, Mia, then Alexis leaves fname = Mia and lname = Alexis.
					if (fname == null)
					{
						fname = "Justin";
					}
					else if (lname == null)
					{
						lname = "Justin";
					}
					else
					{
						fname = lname;
						lname = "Justin";
					}
					justin.SetBool("step", true);
					StartCoroutine(step_false(justin));
				}
				else if (((Component)hit.collider).gameObject.name.Equals("Mia") && issel && fname != "Mia" && lname != "Mia")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					if (fname == null)
					{
						fname = "Mia";
					}
					else if (lname == null)
					{
						lname = "Mia";
					}
					else
					{
						fname = lname;
						lname = "Mia";
					}
					mia.SetBool("step", true);
					StartCoroutine(step_false(mia));
				}
				else if (((Component)hit.collider).gameObject.name.Equals("Alexis") && issel && fname != "Alexis" && lname != "Alexis")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					if (fname == null)
					{
						fname = "Alexis";
					}
					else if (lname == null)
					{
						lname = "Alexis";
					}
					else
					{
						fname = lname;
						lname = "Alexis";
					}
					alexis.SetBool("step", true);
					StartCoroutine(step_false(alexis));
				}
				else if (((Component)hit.collider).gameObject.name.Equals("Vincent") && issel && fname != "Vincent" && lname != "Vincent")
				{
					if (PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);
					}
					if (fname == null)
					{
						fname = "Vincent";
					}
					else if (lname == null)
					{
						lname = "Vincent";
					}
					else
					{
						fname = lname;
						lname = "Vincent";
					}
					vincent.SetBool("step", true);
					StartCoroutine(step_false(vincent));
				}
			}
		}
		// Escape steps back one screen: main menu opens the quit prompt, select and quit both
		// return to the main menu.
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
	/// Pulses the "step" bool for 0.1 s so the animator sees a one-off trigger.
	/// </summary>
	public virtual IEnumerator step_false(Animator jiji)
	{
		yield return new WaitForSeconds(0.1f);
		jiji.SetBool("step", false);
	}

	public virtual IEnumerator back_false(Animator jiji)
	{
		yield return new WaitForSeconds(0.1f);
		jiji.SetBool("back", false);
	}

	/// <summary>
	/// The layout is authored at 1280x800 and scaled per axis to the screen, so the aspect ratio is
	/// not kept.
	/// </summary>
	public virtual void OnGUI()
	{
		float scaleX = (float)Screen.width / native_width;
		float scaleY = (float)Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		if (isplay)
		{
			// 640 is half of the 1280 native width, so the title is centred horizontally.
			GUI.DrawTexture(new Rect((float)(640 - title.width / 2), 10f, (float)title.width, (float)title.height), title);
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
			GUI.DrawTexture(new Rect((float)(640 - sel.width / 2), 10f, (float)sel.width, (float)sel.height), sel);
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
			// Next only appears once both slots are filled; the picks go to the play scene through
			// PlayerPrefs as "inner" and "outer".
			if (fname != null && lname != null && GUI.Button(new Rect(1050f, 650f, 218f, 103f), string.Empty, next))
			{
				if (PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);
				}
				Debug.Log(fname);
				Debug.Log(lname);
				PlayerPrefs.SetString("inner", fname);
				PlayerPrefs.SetString("outer", lname);
				Application.LoadLevel("play");
			}
		}
		else if (isquit)
		{
			// Centred on the native centre point 640, 400.
			GUI.DrawTexture(new Rect((float)(640 - quit_bg.width / 2), (float)(400 - quit_bg.height / 2), (float)quit_bg.width, (float)quit_bg.height), quit_bg);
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
