/*
 * Builds four NGUI sprite strips at startup, one on each side of the UI root's design area, to
 * cover whatever lies outside it. Start makes the strip sprites, adds a UI2DSprite to each new
 * object and parents it to _UIRoot. It then places each strip on an edge derived from
 * UIRootScale's manual width and height.
 */
using UnityEngine;

public class CameraMask : MonoBehaviour
{
    public Texture2D _maskTexture;
    public Texture2D _maskTexture1;
    public Texture2D _maskTexture2;
    public UIRoot _UIRoot;

    void Start()
    {
        // Sprite.Create needs each texture to be at least as large as its rect, so the strip
        // textures must be at least 800 by 200 and 200 by 800.
        Sprite topSprite = Sprite.Create(_maskTexture, new Rect(0, 0, 16, 16), new Vector2(0, 0));
        Sprite topBottomSprite = Sprite.Create(_maskTexture1, new Rect(0, 0, 800, 200), new Vector2(0, 0));
        Sprite leftRightSprite = Sprite.Create(_maskTexture2, new Rect(0, 0, 200, 800), new Vector2(0, 0));

        GameObject uiMT = new GameObject();
        GameObject uiMB = new GameObject();
        GameObject uiML = new GameObject();
        GameObject uiMR = new GameObject();

        UI2DSprite spriteMT = uiMT.AddComponent<UI2DSprite>();
        UI2DSprite spriteMB = uiMB.AddComponent<UI2DSprite>();
        UI2DSprite spriteML = uiML.AddComponent<UI2DSprite>();
        UI2DSprite spriteMR = uiMR.AddComponent<UI2DSprite>();

        spriteMT.sprite2D = topBottomSprite;
        spriteMB.sprite2D = topBottomSprite;
        spriteML.sprite2D = leftRightSprite;
        spriteMR.sprite2D = leftRightSprite;

        // GetComponent<UIWidget> finds the UI2DSprite just added, since it is a UIWidget. A Bottom
        // pivot puts the top strip's lower edge on the top boundary, so it extends outward; the
        // other three mirror this.
        uiMT.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Bottom;
        uiMB.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Top;
        uiML.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Right;
        uiMR.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;

        uiMT.transform.parent = _UIRoot.transform;
        uiMB.transform.parent = _UIRoot.transform;
        uiML.transform.parent = _UIRoot.transform;
        uiMR.transform.parent = _UIRoot.transform;

        float manualWidth = _UIRoot.GetComponent<UIRootScale>().manualWidth;
        float manualHeight = _UIRoot.GetComponent<UIRootScale>().manualHeight;

        float maskZ = -10;

        // Positions are half the design size from the root's centre: a manual height of 640 puts
        // the top strip at y 320 and the bottom at -320.
        uiMT.transform.localPosition = new Vector3(0, manualHeight / 2, maskZ);
        uiMB.transform.localPosition = new Vector3(0, -1 * manualHeight / 2, maskZ);
        uiML.transform.localPosition = new Vector3(-1 * manualWidth / 2, 0, maskZ);
        uiMR.transform.localPosition = new Vector3(manualWidth / 2, 0, maskZ);

        uiMT.transform.localScale = new Vector3(800, 200, 0);
        uiMB.transform.localScale = new Vector3(800, 200, 0);
        uiML.transform.localScale = new Vector3(200, 800, 0);
        uiMR.transform.localScale = new Vector3(200, 800, 0);

        uiMT.name = "MaskTop";
        uiMB.name = "MaskBottom";
        uiML.name = "MaskLeft";
        uiMR.name = "MaskRight";
    }
}
