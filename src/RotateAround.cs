/*
 * Orbits this object around target's position about world up at 10 degrees per second; target must
 * be assigned before Update runs.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateAround : MonoBehaviour
{
    public Transform target;

    public RotateAround()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        this.transform.RotateAround(this.target.position, Vector3.up, Time.deltaTime * 10);
    }

    public virtual void Main()
    {
    }
}
