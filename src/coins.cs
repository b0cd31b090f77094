/*
 * Spins the coin in place at 100 degrees per second. Each time it is disabled, it schedules again
 * to reactivate it after 10 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class coins : MonoBehaviour
{
    public coins() { }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        this.transform.RotateAround(this.transform.position, Vector3.up, Time.deltaTime * 100);
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
        this.Invoke("again", 10);
    }

    public virtual void again()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void Main()
    {
    }
}
