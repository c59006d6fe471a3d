/*
 * Holds a sprite, tint and square size for a UI icon and applies them to an Image.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu()]
public class IconData : ScriptableObject
{
    public Sprite sprite;
    public Color color = Color.white;
    public float size = 120;
    public IconData(string id = "", Sprite sprite = null, Color color = new Color(), float size = 1)
    {
        name = id;
        this.sprite = sprite;
        // new Color() is all zero, so the default argument becomes white.
        this.color = color == new Color() ? Color.white : color;
        this.size = size;
    }

    public IconData ShallowClone()
    {
        return (IconData)MemberwiseClone();
    }

    public void Setup(Image graphics)
    {
        if (graphics == null)
        {
            Debug.Log("IconManager.Setup graphics null");
            return;
        }
        graphics.sprite = sprite;
        // A size of 0 leaves the image's current size untouched.
        if (size != 0)
        {
            graphics.rectTransform.SetSize(Vector2.one * size);
        }
        graphics.color = color;
        // With no sprite the image is hidden rather than drawn as a plain tinted rectangle.
        graphics.enabled = graphics.sprite != null;
    }


}
