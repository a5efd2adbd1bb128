/*
 * Gives a TextMesh a drop shadow by cloning its own GameObject as a child. Render creates the
 * clone once, then on each call places it at Offset, copies the scale, tints it ShadowColor and
 * copies the current text. Start renders once, so any later change to the text needs another
 * Render call to keep the shadow in sync.
 */
using UnityEngine;

public class TextDropShadow : MonoBehaviour
{
    public GameObject ShadowObject;
    public TextMesh ShadowMesh;
    public TextMesh _originalMesh; 
        public TextMesh OriginalMesh { get { return _originalMesh ?? (_originalMesh = GetComponent<TextMesh>()); } }
    /// <summary>
    /// The default offset puts the shadow 2 units below the text and 1 unit further along z.
    /// </summary>
    public Vector3 Offset = new Vector3( 0, -2, 1);
    public Color ShadowColor = new Color(0, 0, 0, 0.4f);
    

    void Start ()
    {
        this.Render();
    }

    // Update is called once per frame
    void Update ()
    {

    }
    public void Render()
    {
        // The copy is only created when no ShadowObject is assigned, so repeated Render calls just
        // refresh it.
        if(this.ShadowObject == null)
        {
            _originalMesh = GetComponent<TextMesh>();
            this.ShadowObject = Instantiate(gameObject);
            // The clone's TextDropShadow and any LinkText are removed, so the copy does not make a
            // shadow of its own or act as a link.
            Destroy(this.ShadowObject.GetComponent<TextDropShadow>());

            LinkText lt = this.ShadowObject.GetComponent<LinkText>();
            if (lt != null) Destroy(lt);

            // Parenting makes the shadow follow the text, and Offset is then applied in the
            // parent's local space.
            this.ShadowObject.transform.parent = transform;
            this.ShadowMesh = this.ShadowObject.GetComponent<TextMesh>();
        }

        this.ShadowObject.transform.position = transform.position;
        this.ShadowObject.transform.localPosition = Offset;
        this.ShadowObject.transform.localScale = transform.localScale;

        this.ShadowMesh.color = ShadowColor;
        this.ShadowMesh.text = this.OriginalMesh.text;

    }
}
