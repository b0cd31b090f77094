/*
 * Each time it is enabled, places this character at one of two fixed spots chosen by its
 * GameObject name and pushes it along its facing. On disable it clears its motion. Named trigger
 * obstacles raise the animator's jump or slide flag for 0.1 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class ai_character : MonoBehaviour
{
    private Animator anim;
    private Vector3 left_trans;
    private Vector3 right_trans;

    public ai_character() { }

    public virtual void OnEnable()
    {
        this.anim = (Animator)this.GetComponent("Animator");
        this.left_trans = new Vector3(-415, -35.19231f, -1285);
        this.right_trans = new Vector3(-343, -35.19231f, -1360);
        if (this.gameObject.name == "Alexis" || this.gameObject.name == "Vincent")
            this.transform.position = this.left_trans;
        else
            this.transform.position = this.right_trans;
        // The force uses the default ForceMode.Force, so 7000 times the forward direction acts for
        // a single physics step.
        this.rigidbody.AddForce(this.transform.forward.x * 7000, this.transform.forward.y * 7000, this.transform.forward.z * 7000);
    }

    public virtual void OnDisable()
    {
        // Zeroing both velocities keeps leftover motion from carrying into the next enable.
        this.rigidbody.velocity = Vector3.zero;
        this.rigidbody.angularVelocity = Vector3.zero;
    }

    public virtual void jump_no()
    {
        this.anim.SetBool("jump", false);
    }

    public virtual void slide_no()
    {
        this.anim.SetBool("slide", false);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.collider.gameObject.name == "jump_wood_log")
        {
            this.anim.SetBool("jump", true);
            // Invoke finds the method by its name, so renaming jump_no or slide_no breaks the
            // reset.
            this.Invoke("jump_no", 0.1f);
        }
        else
        {
            if (other.collider.gameObject.name == "Large rock1")
            {
                this.anim.SetBool("slide", true);
                this.Invoke("slide_no", 0.1f);
            }
        }
    }

    public virtual void Main()
    {
    }
}
