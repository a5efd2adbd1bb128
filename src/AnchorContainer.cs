/*
 * Lays out a tree of anchored objects. Each container sorts the objects that register with it into
 * three lists, by which component they carry. Resize and Reposition calls travel down those lists
 * recursively. A child container's own children are reached through that child's lists. Containers
 * register with their parent in Awake, so the tree exists before any resize or reposition pass
 * runs through it.
 */
using System.Collections.Generic;
using UnityEngine;
using Torvavan.Seldelio;

/// <summary>
/// A sized anchor that also owns children, so resizing or moving it carries its contents along.
/// </summary>
public class AnchorContainer : AnchorSized
{
    /// <summary>
    /// Plain anchored children: they are repositioned but never resized.
    /// </summary>
    public List<Anchored> AnchoredList = new List<Anchored>();
    /// <summary>
    /// Sized children that are not containers: they are resized and repositioned.
    /// </summary>
    public List<AnchorSized> AnchorSizedList = new List<AnchorSized>();
    /// <summary>
    /// Nested containers. Calling Resize or Reposition on them recurses into their own children.
    /// </summary>
    public List<AnchorContainer> AnchorContainerList = new List<AnchorContainer>();


    void Awake()
    {
        // Without a parent container set, registration falls back to the global one returned by
        // Get.AnchorManager().
        if (Container == null)
        {
            Container = Get.AnchorManager();
        }

        // Registration in Awake fills the parent's lists before any Start, so the first resize and
        // reposition pass already sees the whole tree.
        Container.RegisterAnchor(this);
    }

    public new void OnGUI()
    {
        base.OnGUI();
    }


    public new void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Gizmos.DrawWireCube(transform.position, new Vector3(Size.x, Size.y, 1));
        // Spheres of radius 10 mark the four corner anchors returned by GetAnchor.
        Gizmos.DrawWireSphere(GetAnchor(AnchorManager.Anchor.NW), 10);
        Gizmos.DrawWireSphere(GetAnchor(AnchorManager.Anchor.NE), 10);
        Gizmos.DrawWireSphere(GetAnchor(AnchorManager.Anchor.SW), 10);
        Gizmos.DrawWireSphere(GetAnchor(AnchorManager.Anchor.SE), 10);
    }



    /// <summary>
    /// Sorts an object into exactly one list. The container check comes first because an
    /// AnchorContainer is also an AnchorSized, so checking AnchorSized first would file nested
    /// containers as plain sized children and they would never recurse.
    /// </summary>
    public void RegisterAnchor(Anchored anchoredObject)
    {

        AnchorContainer anchorContainer = anchoredObject.gameObject.GetComponent<AnchorContainer>();

        if (anchorContainer != null)
        {
            // Skipping itself keeps a container out of its own child list, so ResizeChildren and
            // RepositionChildren cannot recurse into the same object forever.
            if (anchorContainer == this)
            {
                return;
            }

            AnchorContainerList.Add(anchorContainer);
            return;
        }


        AnchorSized sizedScaled = anchoredObject.gameObject.GetComponent<AnchorSized>();

        if (sizedScaled != null)
        {
            AnchorSizedList.Add(sizedScaled);
            return;
        }


        AnchoredList.Add(anchoredObject);
    }


    /// <summary>
    /// Declared with new rather than override, so children are resized only when the call goes
    /// through an AnchorContainer-typed reference. A call through AnchorSized reaches only the base
    /// method.
    /// </summary>
    public new void Resize(Vector2 proportion)
    {
        base.Resize(proportion);

        ResizeChildren();
    }


    /// <summary>
    /// Passes children the ratio of the current size to the original size. For example, Size
    /// (20,10) with OriginalSize (10,10) gives (2,1). Plain anchored children are not resized.
    /// </summary>
    public void ResizeChildren()
    {
        Vector2 Proportion = Size;
        Proportion.x /= OriginalSize.x;
        Proportion.y /= OriginalSize.y;
        
        
        foreach (AnchorContainer container in AnchorContainerList)
        {
            // Null checks skip list entries whose objects have been destroyed since they
            // registered.
            if (container != null)
            {
                container.Resize(Proportion);
            }
        }

        foreach (AnchorSized sized in AnchorSizedList)
        {
            if (sized != null)
            {
                sized.Resize(Proportion);
            }
        }
    }



    public new void Reposition()
    {
        base.Reposition();

        RepositionChildren();
    }



    /// <summary>
    /// Reposition order is nested containers, then sized children, then plain ones. Each nested
    /// container finishes its own subtree before the next sibling moves.
    /// </summary>
    public void RepositionChildren()
    {

        foreach (AnchorContainer container in AnchorContainerList)
        {
            if (container != null)
            {
                container.Reposition();
            }
        }

        foreach (AnchorSized sized in AnchorSizedList)
        {
            if (sized != null)
            {
                sized.Reposition();
            }
        }

        foreach (Anchored anchored in AnchoredList)
        {
            if (anchored != null)
            {
                anchored.Reposition();
            }
        }
    }



    /// <summary>
    /// Offsets the container's centre by half its size along each flagged axis. NE (Right|Top)
    /// gives position + (Size.x/2, Size.y/2). Middle, Center or _None leave that axis unchanged.
    /// Top wins over Bottom and Right over Left if both flags are set.
    /// </summary>
    public Vector3 GetAnchor(AnchorManager.Anchor anchors)
    {
        Vector3 Repositon = gameObject.transform.position;

        if ((anchors & AnchorManager.Anchor.Top) > 0)
        {
            Repositon.y += Size.y / 2.0f;
        }
        else if ((anchors & AnchorManager.Anchor.Bottom) > 0)
        {
            Repositon.y -= Size.y / 2.0f;
        }

        if ((anchors & AnchorManager.Anchor.Right) > 0)
        {
            Repositon.x += Size.x / 2.0f;
        }
        else if ((anchors & AnchorManager.Anchor.Left) > 0)
        {
            Repositon.x -= Size.x / 2.0f;
        }

        return Repositon;
    }
}
