/*
 * Moves along the children of waypoint_parent by setting the transform directly, reaching each
 * point within 5 units on the XZ plane, and spawns obstacles as it goes. Every delay seconds,
 * create schedules churdle after a random 0 to 2.6 seconds unless a no-hurdle zone is active.
 * churdle places a random hurdle and opens a half-second coin trail that Update fills.
 */
using System;
using UnityEngine;

[Serializable]
public class waypoint_hurdle : MonoBehaviour
{
	public GameObject waypoint_parent;

	public GameObject[] hurdles;

	public GameObject coin;

	public float speed;

	private float distance;

	private int point;

	private int i;

	private int hurdle_num;

	private int ccount;

	public bool loop;

	private bool arrived;

	private bool run;

	private bool coin_trail;

	private bool in_no_hurdle;

	public float delay;

	private float bdelay;

	private Transform[] waypoint_transform;

	public waypoint_hurdle()
	{
	}

	public virtual void Awake()
	{
		point = 0;
		waypoint_transform = new Transform[waypoint_parent.transform.GetChildCount()];
		i = 0;
		while (i < waypoint_parent.transform.GetChildCount())
		{
			waypoint_transform[i] = waypoint_parent.transform.GetChild(i).transform;
			i++;
		}
		run = true;
		// The first create fires after delay seconds and repeats at that interval until
		// CancelInvoke.
		InvokeRepeating("create", delay, delay);
	}

	public virtual void create()
	{
		// in_no_hurdle is set while inside an object named "no-hurdle", which blocks new spawns
		// there.
		if (!in_no_hurdle)
		{
			bdelay = UnityEngine.Random.Range(0f, 2.6f);
			Invoke("churdle", bdelay);
		}
	}

	public virtual void churdle()
	{
		// The integer overload excludes 7, giving 0 to 6, so hurdles needs at least seven entries.
		hurdle_num = UnityEngine.Random.Range(0, 7);
		Instantiate(hurdles[hurdle_num], new Vector3(transform.position.x, hurdles[hurdle_num].transform.position.y, transform.position.z), Quaternion.Euler(transform.localEulerAngles));
		coin_trail = true;
		Invoke("no_coin", 0.5f);
	}

	public virtual void start()
	{
		run = true;
	}

	public virtual void stop()
	{
		run = false;
	}

	public virtual void no_coin()
	{
		coin_trail = false;
	}

	public virtual void Update()
	{
		if (coin_trail)
		{
			ccount++;
			// Counts frames, so spacing follows frame rate: at 60 fps the 0.5 s trail lasts about
			// 30 frames, about 3 coins. ccount never resets, so the first coin falls anywhere in
			// the first ten frames.
			if (ccount % 10 == 0)
			{
				Instantiate(coin, new Vector3(transform.position.x, coin.transform.position.y, transform.position.z), Quaternion.identity);
			}
		}
		// Coins are placed before this check, so a trail already opened continues after stop.
		if (!run || arrived)
		{
			return;
		}
		distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(waypoint_transform[point].position.x, waypoint_transform[point].position.z));
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(waypoint_transform[point].position - transform.position), speed * Time.deltaTime);
		transform.position += transform.forward * speed * Time.deltaTime;
		if (!(distance >= 5f))
		{
			if (point == waypoint_parent.transform.GetChildCount() - 1)
			{
				if (!loop)
				{
					arrived = true;
					// Stops the repeating create call and any coin trail, so nothing spawns once the path
					// ends.
					CancelInvoke();
					coin_trail = false;
				}
				else
				{
					point = 0;
				}
			}
			else
			{
				point++;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject.name == "no-hurdle")
		{
			in_no_hurdle = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.collider.gameObject.name == "no-hurdle")
		{
			in_no_hurdle = false;
		}
	}
}
