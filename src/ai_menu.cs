/*
 * Every 10 seconds, starting at once, swaps which pair of the four characters is active: even
 * ticks show char1 and char2, odd ticks char3 and char4. ci stops the cycle and ir restarts it
 * from the current index.
 */
using System;
using UnityEngine;

[Serializable]
public class ai_menu : MonoBehaviour
{
    public GameObject char1;
    public GameObject char2;
    public GameObject char3;
    public GameObject char4;
    private int index;

    public ai_menu() { }

    public virtual void Start()
    {
        this.InvokeRepeating("getsetgo", 0, 10);
    }

    public virtual void ci()
    {
        this.CancelInvoke();
    }

    public virtual void ir()
    {
        // Each ir call adds another repeating schedule; ci cancels all of them together.
        this.InvokeRepeating("getsetgo", 0, 10);
    }

    public virtual void getsetgo()
    {
        if ((index % 2) == 0)
        {
            this.char3.SetActive(false);
            this.char4.SetActive(false);
            this.char1.SetActive(true);
            this.char2.SetActive(true);
        }
        else
        {
            this.char1.SetActive(false);
            this.char2.SetActive(false);
            this.char3.SetActive(true);
            this.char4.SetActive(true);
        }
        index++;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
