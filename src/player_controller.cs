/*
 * Keeps this object's audio unmuted only while its animator is in the Run state and music is on,
 * and reports hurdle and coin trigger hits to the main camera's object.
 */
using System;
using UnityEngine;

[Serializable]
public class player_controller : MonoBehaviour
{
	public GameObject parti;

	private Animator anim;

	public virtual void Start()
	{
		anim = (Animator)gameObject.GetComponent("Animator");
	}

	public virtual void Update()
	{
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run") && PlayerPrefs.GetInt("music") == 0)
		{
			audio.mute = false;
		}
		else
		{
			audio.mute = true;
		}
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject.tag.Equals("hurdle"))
		{
			Camera.main.gameObject.SendMessage("death", gameObject);
		}
		else if (other.collider.gameObject.tag.Equals("coin"))
		{
			// A coin hides its parent object, spawns parti at the coin and passes this player to
			// coin_pick.
			other.collider.gameObject.transform.parent.gameObject.SetActive(false);
			Instantiate(parti, other.collider.gameObject.transform.position, Quaternion.identity);
			Camera.main.gameObject.SendMessage("coin_pick", gameObject);
		}
	}
}
