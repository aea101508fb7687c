// Stand-in for 2D Toolkit (tk2d): sprites keep the sprite name they are set to (placeholder art),
// their scale and colour; text meshes; clipped sprites; UI items that send their message to their
// target when pressed, through the UI camera's raycast mask; the sprite animator with event frames.
using System;
using System.Linq;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object
{
    public tk2dSpriteCollectionData(string name) { this.name = name; }
}

public class tk2dFontData : UnityEngine.Object
{
    public tk2dFontData(string name) { this.name = name; }
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] string spriteName = "";
    [SerializeField] Vector3 spriteScale = Vector3.one;
    [SerializeField] Color spriteColor = Color.white;

    public string CurrentSpriteName => spriteName;
    public Vector3 scale { get => spriteScale; set => spriteScale = value; }
    public Color color { get => spriteColor; set => spriteColor = value; }
    public void SetSprite(string name) => spriteName = name;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField] Rect clipRect = new Rect(0, 0, 1, 1);
    public Rect ClipRect { get => clipRect; set => clipRect = value; }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string textValue = "";
    public tk2dFontData font;
    string committed;

    public string text { get => textValue; set => textValue = value; }
    /// <summary>What the mesh shows: the text as of the last commit.</summary>
    public string shownText => committed ?? textValue;
    public void Commit() => committed = textValue;
    void Update() { if (committed != textValue) Commit(); }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public bool allowSwipeScrolling = true;
}

public class tk2dUICamera : MonoBehaviour
{
    [SerializeField] int raycastLayerMask = -1;
    public void AssignRaycastLayerMask(LayerMask mask) => raycastLayerMask = mask;
    internal bool Reaches(int layer) => (raycastLayerMask & 1 << layer) != 0;
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    /// <summary>Whether a touch can reach this item: active, on screen, with an enabled box, on a layer the UI camera takes.</summary>
    public bool Pressable =>
        gameObject.activeInHierarchy && GetComponent<BoxCollider>() is BoxCollider box && box.enabled &&
        Camera.main is Camera view && view.Sees(transform.position) &&
        Engine.ActiveObjects().Select(go => go.GetComponent<tk2dUICamera>()).Where(c => c != null).All(c => c.Reaches(gameObject.layer));

    /// <summary>The host's touch on this item: the touch lands this frame, and the item sends its message if it can be pressed.</summary>
    public void Touch()
    {
        var camera = Camera.main;
        if (camera != null) Input.Touch(camera.WorldToScreenPoint(transform.position));
        if (!Pressable) return;
        Engine.pendingPress = () =>
        {
            if (sendMessageTarget && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
                sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.DontRequireReceiver);
        };
    }
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public string spriteName;
    public bool triggerEvent;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public string name;
    public float fps = 12;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip;
    public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    float clipTime;
    int lastFrame = -1;
    bool playing;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }

    void Awake() => Play(DefaultClip);

    public void Play(tk2dSpriteAnimationClip clip)
    {
        CurrentClip = clip;
        clipTime = 0;
        lastFrame = -1;
        playing = clip != null;
    }

    /// <summary>Steps through the clip's frames at its fps, raising the event on event frames, once.</summary>
    void Update()
    {
        if (!playing) return;
        clipTime += Time.deltaTime;
        int frame = Math.Min((int)(clipTime * CurrentClip.fps), CurrentClip.frames.Length - 1);
        for (int f = lastFrame + 1; f <= frame; f++)
        {
            var sprite = GetComponent<tk2dSprite>();
            if (sprite != null) sprite.SetSprite(CurrentClip.frames[f].spriteName);
            if (CurrentClip.frames[f].triggerEvent) AnimationEventTriggered?.Invoke(this, CurrentClip, f);
        }
        lastFrame = frame;
        if (frame >= CurrentClip.frames.Length - 1) playing = false;
    }
}
