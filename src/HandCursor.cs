/*
 * Replaces the system cursor on desktop platforms with a layered sprite hand. The hand follows the
 * mouse in world space and shows pressed sprites while the left button is held. Its scale is set
 * so that it keeps a fixed pixel size chosen from three tiers by screen height. AnchorManager
 * calls SetCursorSize again after a screen resize. On other platforms the component removes
 * itself.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;

public class HandCursor : MonoBehaviour
{

    public SpriteRenderer SpriteOutlineRenderer;
    public SpriteRenderer SpriteInnerRenderer;
    public SpriteRenderer SpriteShadowRenderer;

    public Sprite SpriteOutlineNormal;
    public Sprite SpriteOutlineDown;

    public Sprite SpriteInnerNormal;
    public Sprite SpriteInnerDown;

    public Sprite SpriteShadowNormal;
    public Sprite SpriteShadowDown;

    public Vector2 CursorAutoSizeLarge = new Vector2(89.25f, 96.0f);
    public Vector2 CursorAutoSizeMedium = new Vector2(59.50f, 64.0f);
    public Vector2 CursorAutoSizeSmall = new Vector2(29.75f, 32.0f);

    private Vector3 TempPos = new Vector3();



    void Awake ()
    {
        if (!PlatformManager.IsDesktop)
        {
            // Destroy(this) removes only this component. The GameObject and its renderers stay.
            GameObject.Destroy(this);
        }
    }


    void Start()
    {
        if (PlatformManager.IsDesktop)
        {
            UnityEngine.Cursor.visible = false;
            SetCursorSize();
        }
        else
        {
            GameObject.Destroy(this);
        }

    }

    /// <summary>
    /// Scales the hand to a target pixel size. The tier comes from screen height: below 480 small,
    /// below 720 medium, otherwise large. The sprite's on-screen size at scale 1 is measured by
    /// projecting the world origin and the sprite's bounds size, then target pixels are divided by
    /// measured pixels. At height 600, for example, the target is (59.5,64); a sprite spanning 119
    /// pixels wide gets an x scale of 0.5.
    /// </summary>
    public void SetCursorSize ()
    {

        Vector2 CursorAutoSize = CursorAutoSizeLarge;

        if (Screen.height < 480)
        {
            CursorAutoSize = CursorAutoSizeSmall;
        }
        else if (Screen.height < 720)
        {
            CursorAutoSize = CursorAutoSizeMedium;
        }

        Vector3 ScreenOrigin = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 1.0f));
        Vector3 ScreenSprite = Camera.main.WorldToScreenPoint(new Vector3(SpriteOutlineRenderer.sprite.bounds.size.x, SpriteOutlineRenderer.sprite.bounds.size.y, 1));

        Vector3 ProperScale = new Vector3(CursorAutoSize.x / (ScreenSprite.x - ScreenOrigin.x), CursorAutoSize.y / (ScreenSprite.y - ScreenOrigin.y), 1);

        this.transform.localScale = ProperScale;
    }



    void Update()
    {

        TempPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The cursor keeps its own depth so it stays on its layer while following the mouse.
        TempPos.z = this.transform.position.z;
        this.transform.position = TempPos;



        if (Input.GetMouseButtonDown(0))
        {

            SpriteOutlineRenderer.sprite = SpriteOutlineDown;
            SpriteInnerRenderer.sprite = SpriteInnerDown;
            SpriteShadowRenderer.sprite = SpriteShadowDown;

        }
        else if (Input.GetMouseButtonUp(0))
        {

            SpriteOutlineRenderer.sprite = SpriteOutlineNormal;
            SpriteInnerRenderer.sprite = SpriteInnerNormal;
            SpriteShadowRenderer.sprite = SpriteShadowNormal;

        }


    }

}
