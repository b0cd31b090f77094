/*
 * At Start, sets this object's scale once from the main camera's orthographic size and the
 * screen's aspect ratio.
 */
using System;
using UnityEngine;

[Serializable]
public class Plane_ReSize : MonoBehaviour
{
    public Plane_ReSize() { }

    public virtual void Start()
    {
          float orthographicSize = Camera.main.orthographicSize;
          // Depth is 0.2 times the size and width is that times the aspect ratio: size 5 on
          // 1280x800 gives depth 1 and width 1.6.
          float width = orthographicSize * 0.2f / Screen.height * Screen.width;
          this.transform.localScale = new Vector3(width, 0.1f, orthographicSize * 0.2f);
    }

    public virtual void Update() { }

    public virtual void Main() { }
}
