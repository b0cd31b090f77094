/*
 * On Awake, writes queue into the render queue of shared materials: this object's own, or its
 * direct children's when applyToChildren is set. The default 3000 is Unity's Transparent queue
 * value.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ObjectRenderSorting : MonoBehaviour
{
    public int queue;
    public bool applyToChildren;

    public ObjectRenderSorting()
    {
        queue = 3000;
    }

    public virtual void Awake()
    {
        SetRenderQueue();
    }

    public virtual void SetRenderQueue()
    {
        // With applyToChildren set, the object's own renderer is never changed even if it has one.
        // With it clear and no renderer or material, only a message is printed.
        if (!this.renderer || !this.renderer.sharedMaterial || this.applyToChildren)
            if (this.applyToChildren)
            {
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
                while (enumerator.MoveNext())
                {
                    Transform child = (Transform)enumerator.Current;
                    // Writes the shared material, so every object using that material changes too;
                    // a child without a renderer or material is skipped.
                    if (child.renderer && child.renderer.sharedMaterial)
                        child.renderer.sharedMaterial.renderQueue = this.queue;
                    UnityRuntimeServices.Update(enumerator, child);
                }
            }
            else
                MonoBehaviour.print("No renderer found on this GameObject. Check the applyToChildren box to apply settings to children");
        else
            this.renderer.sharedMaterial.renderQueue = this.queue;
    }

    public virtual void Main() { }
}
