// Helpers the scene builders use to make objects, texts, sprites, buttons and placeholder art.
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;

namespace Play
{
    static class Build
    {
        /// <summary>
        /// Sets the parent before the position, so x, y and z are local to the parent; with a null
        /// parent they are world coordinates. A new object starts active, so only active false
        /// changes anything, and it is applied last, after placement.
        /// </summary>
        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Lets callers pass a GameObject; the null-conditional passes a null transform on, so a
        /// null parent gives a root object. Callers passing a literal null must cast it to
        /// Transform, because a bare null fits both overloads.
        /// </summary>
        public static GameObject Go(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true) =>
            Go(name, parent?.transform, x, y, z, active);

        /// <summary>
        /// Extension form, so builders can chain Go(...).Add&lt;T&gt;() and read left to right.
        /// </summary>
        public static T Add<T>(this GameObject go) where T : Component, new() => go.AddComponent<T>();

        public static TextMeshPro Text(string name, GameObject parent, float x, float y, string text = "", bool active = true)
        {
            var t = Go(name, parent, x, y, 0, active).Add<TextMeshPro>();
            t.text = text;
            return t;
        }

        public static TextMeshProUGUI UiText(string name, GameObject parent, float x, float y)
        {
            return Go(name, parent, x, y).Add<TextMeshProUGUI>();
        }

        public static tk2dTextMesh Tk2dText(string name, GameObject parent, float x, float y, string text = "")
        {
            var t = Go(name, parent, x, y).Add<tk2dTextMesh>();
            t.text = text;
            return t;
        }

        public static tk2dSprite Sprite(string name, GameObject parent, float x, float y, string sprite, bool active = true)
        {
            var s = Go(name, parent, x, y, 0, active).Add<tk2dSprite>();
            s.SetSprite(sprite);
            return s;
        }

        /// <summary>A badge: the notification sprite with its "!", hidden until the scripts show it.</summary>
        public static GameObject Badge(string name, GameObject parent, float x, float y)
        {
            // The sprite is created inactive and the "!" text sits on the same object, so both
            // stay hidden until that object is activated.
            var badge = Sprite(name, parent, x, y, "ui_notification", false).gameObject;
            badge.Add<TextMeshPro>().text = "!";
            return badge;
        }

        public static tk2dClippedSprite Clipped(string name, GameObject parent, float x, float y, string sprite)
        {
            var s = Go(name, parent, x, y).Add<tk2dClippedSprite>();
            s.SetSprite(sprite);
            return s;
        }

        /// <summary>A tk2d button: a box to touch and an item that sends the method to the target.</summary>
        public static GameObject Button(string name, GameObject parent, float x, float y, Component target, string method,
            string sprite = "ui_btn_blue_normal", float width = 0.8f, float height = 0.4f, int? index = null)
        {
            // Placed 0.1 lower on z than its parent, which puts it ahead of the parent's own art
            // as seen from the cameras at z -10.
            var go = Go(name, parent, x, y, -0.1f);
            // The message goes to the target's GameObject rather than to the component, so any
            // script on that object with a method of this name receives it.
            MakeButton(go, target.gameObject, method, width, height);
            // A null sprite leaves the button without art; callers then add their own Up and Down
            // child sprites.
            if (sprite != null) go.Add<tk2dSprite>().SetSprite(sprite);
            // Index marks buttons that share one method. For example, Skill1 to Skill6 store 0 to
            // 5, so the handler can tell which one was pressed.
            if (index.HasValue) go.Add<Index>().index = index.Value;
            return go;
        }

        public static void MakeButton(GameObject go, GameObject target, string method, float width = 0.8f, float height = 0.4f)
        {
            var box = go.Add<BoxCollider>();
            // Width and height set the touch area; the 0.1 depth only gives the 3D box some
            // thickness.
            box.size = new Vector3(width, height, 0.1f);
            var item = go.Add<tk2dUIItem>();
            item.sendMessageTarget = target;
            item.SendMessageOnClickMethodName = method;
        }

        /// <summary>A placeholder particle effect that removes itself after one duration.</summary>
        public static GameObject Particle(string name, GameObject parent, float duration)
        {
            var go = Go(name, parent);
            go.Add<ParticleSystem>().duration = duration;
            go.Add<DestroyParticles>();
            return go;
        }

        public static SkeletonAnimation Skeleton(GameObject go, string startAnimation, params AnimationData[] animations)
        {
            // Builds the skeleton data directly from the given AnimationData list. A null
            // startAnimation, as for AirBlade and GiftBox, names no start animation, and loop is
            // on so a named start animation repeats.
            var skeleton = go.Add<SkeletonAnimation>();
            skeleton.skeletonDataAsset = new SkeletonDataAsset(new SkeletonData(animations));
            skeleton.AnimationName = startAnimation;
            skeleton.loop = true;
            return skeleton;
        }

        /// <summary>
        /// Each event is a (name, time) pair, such as ("attack", 0.3f) inside a 0.6 s animation.
        /// </summary>
        public static AnimationData Anim(string name, float length, params (string, float)[] events) => new AnimationData(name, length, events);

        public static Rigidbody2D Body(GameObject go)
        {
            var body = go.Add<Rigidbody2D>();
            // With no gravity the body doesn't fall in the 2D scene, and drag 3 slows any push it
            // receives.
            body.gravityScale = 0;
            body.drag = 3;
            return body;
        }

        public static BoxCollider2D Box2D(GameObject go, float width, float height, float offsetY = 0)
        {
            var box = go.Add<BoxCollider2D>();
            box.size = new Vector2(width, height);
            // offsetY moves the box's centre up. Enemies use 1.6 by 2 with offset 1, so their box
            // spans y 0 to 2 above their origin.
            box.offset = new Vector2(0, offsetY);
            return box;
        }

        public static AudioSource Sound(GameObject holder, string name, float length = 0.3f)
        {
            // The source lives on a new child named after the clip, and the clip gets the same
            // name and the given length.
            var source = Go(name, holder).Add<AudioSource>();
            source.clip = new AudioClip(name, length);
            return source;
        }
    }
}
