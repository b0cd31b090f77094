/*
 * Drives a CharacterController through the children of waypoint_parent in order, turning toward
 * the current point and moving forward each physics step while run is true. A point within 5 units
 * on the XZ plane counts as reached. set_inner and set_outer switch paths, and start and stop
 * toggle motion.
 */
using System;
using UnityEngine;

[Serializable]
public class waypoint : MonoBehaviour
{
	public GameObject waypoint_parent;

	public GameObject inner_parent;

	public GameObject outer_parent;

	public float speed;

	private float distance;

	private int point;

	private int i;

	private CharacterController cc;

	public bool loop;

	private bool arrived;

	private bool run;

	private Transform[] waypoint_transform;

	public waypoint()
	{
	}

	public virtual void Awake()
	{
		cc = (CharacterController)GetComponent(typeof(CharacterController));
		point = 0;
		// Rebuilds the path from the parent's children and restarts at point 0, leaving arrived
		// and run unchanged; the parent needs at least one child once run is set.
		waypoint_transform = new Transform[waypoint_parent.transform.GetChildCount()];
		i = 0;
		while (i < waypoint_parent.transform.GetChildCount())
		{
			waypoint_transform[i] = waypoint_parent.transform.GetChild(i).transform;
			i++;
		}
	}

	public virtual void set_inner()
	{
		waypoint_parent = inner_parent;
		Awake();
	}

	public virtual void set_outer()
	{
		waypoint_parent = outer_parent;
		Awake();
	}

	public virtual void start()
	{
		run = true;
	}

	public virtual void stop()
	{
		run = false;
	}

	public virtual void FixedUpdate()
	{
		// Pitch and roll are zeroed so the character stays upright.
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.x = 0f;
		transform.eulerAngles = eulerAngles;
		Vector3 eulerAngles2 = transform.eulerAngles;
		eulerAngles2.z = 0f;
		transform.eulerAngles = eulerAngles2;
		if (!run || arrived)
		{
			return;
		}
		distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(waypoint_transform[point].position.x, waypoint_transform[point].position.z));
		// Turns by speed*deltaTime of the remaining angle per step; speed 10 and a 0.02 s step
		// give 0.2.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(waypoint_transform[point].position - transform.position), speed * Time.deltaTime);
		Vector3 eulerAngles3 = transform.eulerAngles;
		eulerAngles3.x = 0f;
		transform.eulerAngles = eulerAngles3;
		Vector3 eulerAngles4 = transform.eulerAngles;
		eulerAngles4.z = 0f;
		transform.eulerAngles = eulerAngles4;
		cc.Move(transform.forward * speed * Time.deltaTime);
		if (!(distance >= 5f))
		{
			if (point == waypoint_parent.transform.GetChildCount() - 1)
			{
				// At the last waypoint a looping path restarts at 0; otherwise arrived stops
				// movement for good.
				if (!loop)
				{
					arrived = true;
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
}
