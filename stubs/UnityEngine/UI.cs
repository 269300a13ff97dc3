// Stand-in for Unity's UI: UnityEngine.UI widgets (Text, Image, Button, Toggle, ToggleGroup,
// InputField, Graphic, Canvas), CanvasGroup, Animator, Camera, RectTransformUtility and
// UnityEngine.EventSystems.EventSystem. Nothing is drawn: the player's "show" prints their state.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] internal float m_alpha = 1f;
        public float alpha { get => m_alpha; set => m_alpha = Mathf.Clamp01(value); }
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1f;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// <summary>An orthographic camera looking down -z at its position; screen size from Screen.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float depth;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Depth;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>The enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                var cams = Loop.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
                return cams.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / (orthographicSize * aspect) * Screen.width / 2f + Screen.width / 2f,
                               d.y / orthographicSize * Screen.height / 2f + Screen.height / 2f, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return transform.position + new Vector3((s.x - Screen.width / 2f) * 2f / Screen.width * orthographicSize * aspect,
                                                    (s.y - Screen.height / 2f) * 2f / Screen.height * orthographicSize, s.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
            world.z = rect.position.z;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 l);
            return rect.rect.Contains(l);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceCamera;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting;
        public float planeDistance = 100;
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData { public GameObject selectedObject; }
    public class PointerEventData : BaseEventData { public Vector2 position; }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public bool sendNavigationEvents = true;
        protected virtual void OnEnable() { if (current == null) current = this; }
        protected virtual void OnDisable() { if (current == this) current = null; }
        public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
    }

    public class BaseInputModule : UIBehaviour { }
    public class StandaloneInputModule : BaseInputModule { }
    public class BaseRaycaster : UIBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class GraphicRaycaster : BaseRaycaster { }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode = ScaleMode.ScaleWithScreenSize;
        public Vector2 referenceResolution = new Vector2(1080, 1920);
        public float matchWidthOrHeight;
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform => transform as RectTransform;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { m_Color.a = alpha; }
        public virtual void SetNativeSize() { }
        public virtual void SetAllDirty() { }
    }

    public abstract class MaskableGraphic : Graphic { public bool maskable = true; }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object { }

    public class Text : MaskableGraphic
    {
        [SerializeField] internal string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize = 14;
        public FontStyle fontStyle;
        public Font font;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public bool raycast;
        public float lineSpacing = 1;
        public float preferredWidth => m_Text.Length * fontSize;
        public float preferredHeight => fontSize * (1 + m_Text.Count(c => c == '\n'));
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Sprite overrideSprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public Type type;
        public FillMethod fillMethod;
        public int fillOrigin;
        public bool fillClockwise = true;
        public bool preserveAspect;
        /// <summary>Sizes the RectTransform to the sprite's rect.</summary>
        public override void SetNativeSize()
        {
            if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = m_Sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Selectable : UIBehaviour
    {
        [SerializeField] internal bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Graphic targetGraphic;
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
        public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal Toggle[] Toggles => Loop.AllObjects().SelectMany(g => g.GetComponents<Toggle>()).Where(t => t.group == this).ToArray();
        public bool AnyTogglesOn() => Toggles.Any(t => t.isOn && t.isActiveAndEnabled);
        public void SetAllTogglesOff() { foreach (Toggle t in Toggles) t.isOn = false; }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] internal bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        public Graphic graphic;
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (graphic != null) graphic.enabled = value;
                if (value && group != null)
                    foreach (Toggle t in group.Toggles) if (t != this && t.isActiveAndEnabled) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
        public void SetIsOnWithoutNotify(bool value) { m_IsOn = value; if (graphic != null) graphic.enabled = value; }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable()) return;
            if (m_IsOn && group != null && !group.allowSwitchOff && group.isActiveAndEnabled) return;
            isOn = !m_IsOn;
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [SerializeField] internal string m_Text = "";
        public Text textComponent;
        public Graphic placeholder;
        public int characterLimit;
        public ContentType contentType;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                if (placeholder != null) placeholder.enabled = v.Length == 0;
                onValueChanged.Invoke(v);
            }
        }
        public bool isFocused => false;
        public void ActivateInputField() { }
        public void DeactivateInputField() { }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
