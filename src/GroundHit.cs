/*
 * Each physics step casts a ray straight down from just below this object and stores in ground_hit
 * whether ground is close enough. A hit tagged Moving_Bridge becomes the object's parent so it
 * moves with that bridge, and any other hit detaches it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GroundHit : MonoBehaviour
{
    public bool ground_hit;

    public GroundHit()
    {
        ground_hit = true;
    }

    public virtual void Start() { }

    public virtual void FixedUpdate()
    {
        float dist = GetDistance();
        Debug.Log(RuntimeServices.op_Addition("Dis :", dist));
        // Because the ray starts 0.1 below the pivot, a hit distance of 0.2 or less means a
        // surface within 0.3 units under the object.
        if (!(dist > 0.2f))
            this.ground_hit = true;
        else if (ground_hit)
            this.ground_hit = false;
    }

    public virtual float GetDistance()
    {
        RaycastHit hit;
        Vector3 origin = new Vector3(this.transform.position.x,
            this.transform.position.y - 0.1f, this.transform.position.z);
        Debug.DrawRay(origin, (Vector3.down * 100f), Color.green);
        // With no hit within 100 units the method returns positive infinity, which FixedUpdate
        // reads as airborne.
        if (!Physics.Raycast(origin, Vector3.down, out hit, 100f))
            return float.PositiveInfinity;
        if (hit.transform != null)
        {
            if (hit.transform.tag.Equals("Moving_Bridge"))
                this.gameObject.transform.parent = hit.transform;
            else if (this.gameObject.transform.parent != null)
                this.gameObject.transform.parent = null;
        }
        return hit.distance;
    }

    public virtual void Main() { }
}
