// Stand-in for Unity's UI: UnityEngine.UI widgets (Text, Image, Button, Toggle,
// InputField, Graphic, Canvas), CanvasGroup, Animator, Camera, RectTransformUtility and
// UnityEngine.EventSystems.EventSystem. Nothing is drawn: the player's "show" prints their state.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Keeps widget state in serialized fields, raises UnityEvents from setters and pointer clicks,
    /// and reads interactability from the CanvasGroups up the parent chain.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        [SerializeField] internal float m_alpha = 1f;
        public float alpha { get => m_alpha; set => m_alpha = Mathf.Clamp01(value); }
    }

    public sealed class Animator : Behaviour { }

    /// <summary>An orthographic camera looking down -z at its position; screen size from Screen.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>The enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                var cams = Loop.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
                // If no camera is tagged MainCamera, this stub falls back to the first enabled
                // camera, where Unity returns null.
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
            // Always true here, while Unity returns false when the screen ray misses the
            // rectangle's plane.
            return true;
        }
    }

    /// <summary>Marks a UI root (show prints what is under it).</summary>
    public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;
    }

    public interface IEventSystemHandler { }
    public class PointerEventData { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        [SerializeField] internal string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public Type type;
        /// <summary>Sizes the RectTransform to the sprite's rect.</summary>
        public override void SetNativeSize()
        {
            // Takes the sprite rect size as it is, while Unity scales it by the ratio of the
            // sprite's pixels per unit to the canvas's.
            if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = m_Sprite.rect.size;
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] internal bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The event data is ignored here, while Unity invokes the click only for the left
            // mouse button.
            if (isActiveAndEnabled && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] internal bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable()) return;
            isOn = !m_IsOn;
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] internal string m_Text = "";
        public Text textComponent;
        public Graphic placeholder;
        public int characterLimit;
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
    }
}
