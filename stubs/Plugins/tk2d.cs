// Stand-in for the 2D Toolkit plug-in: sprites, text meshes, the sprite animator, UI items,
// toggle buttons, layouts and the tk2d camera, keeping the values the scripts set and read.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
    public string name;
}

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = new Vector3(1, 1, 1);
    public tk2dSpriteCollectionData Collection;
    private string spriteName;

    public tk2dSpriteDefinition CurrentSprite
    {
        // Each read builds a new definition holding only the last name set, unlike 2D Toolkit,
        // which returns the stored definition from the sprite collection.
        get { return new tk2dSpriteDefinition { name = spriteName }; }
    }

    public tk2dSpriteDefinition GetCurrentSpriteDef()
    {
        return CurrentSprite;
    }

    public void SetSprite(string name)
    {
        // The name is kept without being looked up, whereas 2D Toolkit resolves it to a sprite of
        // the collection.
        spriteName = name;
    }

    public void SetSprite(tk2dSpriteCollectionData collection, string name)
    {
        Collection = collection;
        spriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTiledSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    // Fired by the host when a clip reaches a frame with an event.
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    private string clipName;

    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return clipName == null ? null : new tk2dSpriteAnimationClip { name = clipName }; }
    }

    public void Play(string name)
    {
        // Only the clip name is kept and nothing plays, unlike 2D Toolkit, which looks the clip up
        // in its animation library and starts it.
        clipName = name;
    }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action<tk2dUIItem> OnClickUIItem;
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;

    public virtual void SimulateClick()
    {
        OnClickUIItem?.Invoke(this);
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
    }
}

public class tk2dUIToggleButton : tk2dUIItem
{
    public event Action<tk2dUIToggleButton> OnToggle;
    private bool isOn;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value)
                return;
            isOn = value;
            OnToggle?.Invoke(this);
        }
    }

    public override void SimulateClick()
    {
        base.SimulateClick();
        IsOn = !IsOn;
    }
}

public class tk2dUILayoutItem
{
    public static tk2dUILayoutItem FixedSizeLayoutItem()
    {
        return new tk2dUILayoutItem();
    }
}

public class tk2dUILayout : MonoBehaviour
{
    private int itemCount;

    public int ItemCount
    {
        get { return itemCount; }
    }

    public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
    {
        layout.transform.parent = transform;
        layout.transform.SetSiblingIndex(index);
        itemCount++;
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public tk2dUILayout ContentLayoutContainer;
}

public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera Instance;
    // The visible area in world units, set by the host.
    public Rect ScreenExtents;

    void Awake()
    {
        Instance = this;
    }
}
