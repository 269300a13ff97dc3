/*
 * Spawns reward icons on a UI canvas, flies them along curved DOTween paths to a target and
 * destroys each one on arrival, and can show a rising "+N" label at the target afterwards. Callers
 * either pass world transforms or screen points; these are converted into local coordinates of
 * this manager's RectTransform and then handed to one of two flight routines. FlyIcon staggers
 * icons in time and fans their curves out to fixed sides, while FlyIcon2 launches all icons at
 * once, scatters each to a random point and then curves it to the target. Each reward kind keeps
 * its own target and count fields, which a delayed Invoke reads 1.5 seconds later to show the
 * label.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

    public class FlyIconManager : MonoBehaviour
    {
        /// <summary>
        /// 路径
        /// </summary>
        private string flyIconDir = "Prefab/FlyIcon/FlyIcon";
        /// <summary>
        /// 路径
        /// </summary>
        private string flyTextDir = "Prefab/FlyIcon/FlyText";

        /// <summary>
        /// Set in Awake, so the most recently awakened manager is the one static callers reach.
        /// </summary>
        public static FlyIconManager Instance;
        /// <summary>
        /// Filled in Start by child name; every spawned icon and label is parented here, so calls
        /// made before Start runs find it still unset.
        /// </summary>
        private RectTransform flyIconContainer;
        private Camera uiCamera;

        private void Awake()
        {
            // UIManager's singleton must already hold its UI camera here, because all screen and
            // world conversions below use this cached value.
            uiCamera = MonoSingleton<UIManager>.Instance.UICamera;
            Instance = this;
        }

        // Use this for initialization
        private void Start()
        {
            flyIconContainer = transform.GetChildByName("FlyIconContainer") as RectTransform;
        }

        /// <summary>
        /// Launches iconNum icons, each delayed by 0.05 seconds more than the last and given a bias
        /// that sets how far its curve bends sideways.
        /// </summary>
        public void FlyIcon(Sprite iconSprite, Vector2 iconSize, Vector2 startPosition, Vector2 endPosition, float duration, int iconNum, float range = 0.3f, bool isRotating = true)
        {
            for (int i = 0; i < iconNum; i++)
            {
                float ran = 0.5f;

                // The bias cycles through four values so neighbouring icons spread to both sides:
                // with range 0.1, icons 0 to 3 get 0.3, -0.1, 0.1 and -0.3, then the cycle
                // repeats.
                if (i % 4 == 0)
                {
                    ran = range * 3;
                }
                else if (i % 4 == 1)
                {
                    ran = -range;
                }
                else if (i % 4 == 2)
                {
                    ran = range;
                }
                else if (i % 4 == 3)
                {
                    ran = -range * 3;
                }


                // With 10 icons the start delays run 0, 0.05 … 0.45 seconds, so the whole burst
                // takes 0.45 seconds plus one flight duration.
                StartCoroutine(FlySingleIconAfter(0.05f * i, iconSprite, iconSize, startPosition, endPosition, duration, ran, isRotating));
            }
        }

        private IEnumerator FlySingleIconAfter(float time, Sprite iconSprite, Vector2 iconSize, Vector2 startPosition, Vector2 endPosition, float duration, float ran, bool isRotating = true)
        {
            yield return new WaitForSeconds(time);
            FlySingleIcon(iconSprite, iconSize, startPosition, endPosition, duration, ran, isRotating);

        }


        /// <summary>
        /// Builds one icon from the prefab, sizes it, places it at startPosition and tweens it
        /// along a three-point path, where the range argument is the bias chosen by FlyIcon.
        /// </summary>
        private void FlySingleIcon(Sprite iconSprite, Vector2 iconSize, Vector2 startPosition, Vector2 endPosition, float duration, float range, bool isRotating = true)
        {
            GameObject flyIcon = Object.Instantiate(ResourceManager.Instance.GetObject(flyIconDir));
            flyIcon.transform.SetParent(flyIconContainer);
            flyIcon.transform.localPosition = Vector3.zero;
            flyIcon.transform.localScale = Vector3.one;

            flyIcon.GetComponent<Image>().sprite = iconSprite;
            flyIcon.GetComponent<FlyIconController>().isRotate = isRotating;
            (flyIcon.transform as RectTransform).sizeDelta = iconSize;
            (flyIcon.transform as RectTransform).anchoredPosition = startPosition;

            // The control point sets the bend: its x sits between the start x and the end x, moved
            // by the bias, and its y is the average of the two.
            Vector3[] waypoints = new Vector3[3];
            waypoints[0] = startPosition;

            float ran = Random.Range(-range, range);
            // Example: start x 0, end x 200, bias 0.3 gives a control x of 200 × 1.3 / 2 = 130;
            // bias -0.3 gives 70, so the curve bulges the other way.
            waypoints[1] = new Vector3(startPosition.x + (endPosition.x - startPosition.x) * (1 + range) / 2
                , (endPosition.y + startPosition.y) / 2, 0);
            waypoints[2] = new Vector3(endPosition.x, endPosition.y, 0);

            // A Catmull-Rom path runs through all three points at constant speed; resolution 10
            // sets how finely each segment is sampled, and the icon is destroyed once the tween
            // completes.
            flyIcon.transform.DOLocalPath(waypoints, duration, PathType.CatmullRom, PathMode.Ignore, 10)
                .SetEase(Ease.Linear)
                .OnComplete(() => FlyIconEnd(flyIcon));
        }


        private void FlyIconEnd(GameObject flyIcon)
        {
            Destroy(flyIcon);
        }


        /// <summary>
        /// Unlike FlyIcon, all icons are created in the same frame, and the random scatter in
        /// FlySingleIcon2 is what spreads them apart.
        /// </summary>
        public void FlyIcon2(Sprite iconSprite, Vector2 iconSize, Vector2 startPosition, Vector2 endPosition, float duration, int iconNum, float range = 0.3f, bool isRotating = true)
        {
            for (int i = 0; i < iconNum; i++)
            {
                FlySingleIcon2(iconSprite, iconSize, startPosition, endPosition, duration, range, isRotating);
            }
        }


        public void FlySingleIcon2(Sprite iconSprite, Vector2 iconSize, Vector2 startPosition, Vector2 endPosition, float duration, float range, bool isRotating = true)
        {
            GameObject flyIcon = Object.Instantiate(ResourceManager.Instance.GetObject(flyIconDir));
            flyIcon.transform.SetParent(flyIconContainer);
            flyIcon.transform.localPosition = Vector3.zero;
            flyIcon.transform.localScale = Vector3.one;

            flyIcon.GetComponent<Image>().sprite = iconSprite;
            flyIcon.GetComponent<FlyIconController>().isRotate = isRotating;
            (flyIcon.transform as RectTransform).sizeDelta = iconSize;
            (flyIcon.transform as RectTransform).anchoredPosition = startPosition;

            //第一阶段
            int angle = Random.Range(0, 360);
            // Integer Random.Range leaves out its upper bound, so the angle is a whole degree from
            // 0 to 359 and the scatter distance 10 to 299 units.
            int distance = Random.Range(10, 300);
            Vector3 temp = transform.localPosition + new Vector3(distance * Mathf.Cos(angle * Mathf.Deg2Rad),
                distance * Mathf.Sin(angle * Mathf.Deg2Rad), 0);
            // The icon starts its flight from this manager's own local position, and the scatter
            // point is measured from there as well.
            flyIcon.transform.localPosition = transform.localPosition;

            Sequence mySequeue = DOTween.Sequence();

            // The first stage always lasts 0.3 seconds, whatever the distance drawn.
            Tweener tweener = flyIcon.transform.DOLocalMove(temp, 0.3f, false);

            mySequeue.Append(tweener);


            //第二阶段
            float ran = Random.Range(-range, range);

            // Despite its name this is a duration: the flight time is scaled by how much of the
            // full distance remains after the scatter. Example: duration 0.5, 150 units left out
            // of 300 gives 0.25 seconds.
            float speed = duration * Vector3.Distance(temp, endPosition) / Vector3.Distance(transform.localPosition, endPosition);

            // Same control-point formula as FlySingleIcon, but with a fresh random bias between
            // -range and range for each icon.
            Vector3 cPoint = new Vector3(temp.x + (endPosition.x - temp.x) * (1 + ran) / 2
                , (endPosition.y + temp.y) / 2, 0);
            Vector3[] waypoints = new Vector3[3];
            waypoints[0] = temp;
            waypoints[1] = cPoint;
            waypoints[2] = endPosition;



            tweener = flyIcon.transform.DOLocalPath(waypoints, speed, PathType.CatmullRom, PathMode.Ignore, 10).SetEase(Ease.Linear);
            mySequeue.Append(tweener);
            // The callback is appended after both stages, so the icon is destroyed only when the
            // curved flight has ended.
            mySequeue.AppendCallback(() => FlyIconEnd2(flyIcon));
        }

        private void FlyIconEnd2(GameObject flyIcon)
        {
            Destroy(flyIcon);
        }

        /// <summary>
        /// 世界转换坐标
        /// </summary>
        /// <param name="worldPosition"></param>
        /// <returns></returns>
        public Vector2 WorldToUIPosition(Vector3 worldPosition)
        {
            // World to screen through the UI camera, then screen to a local point inside this
            // manager's rectangle; both conversions use uiCamera.
            Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(uiCamera, worldPosition);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPosition, uiCamera, out Vector2 localPosition);
            return localPosition;
        }

        /// <summary>
        /// 屏幕坐标转换坐标
        /// </summary>
        /// <param name="screenPosition"></param>
        /// <returns></returns>
        public Vector2 ScreenToUIPosition(Vector2 screenPosition)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPosition, uiCamera, out Vector2 localPosition);
            return localPosition;
        }

        /// <summary>
        /// Stored by FlyRedEnvelopeIcon and read by the delayed label; a second call within 1.5
        /// seconds overwrites them, so both pending labels show the newer values.
        /// </summary>
        Vector2 flyRedEnvelopeEndPosition = Vector2.zero;
        float flyRedEnvelopeCount = 0;
        /// <summary>
        /// 飞红包icon
        /// </summary>
        /// <param name="targetScreenPosition"></param>
        /// <param name="redEnvelopeCount"></param>
        public void FlyRedEnvelopeIcon(Vector2 targetScreenPosition, float redEnvelopeCount = 0)
        {
            // The start is this manager's origin; the target is the screen point converted into
            // the same local space.
            Vector2 targetPosition = Instance.ScreenToUIPosition(targetScreenPosition);
            Vector2 startPosition = Vector3.zero;

            flyRedEnvelopeEndPosition = targetPosition;
            flyRedEnvelopeCount = redEnvelopeCount;
            Sprite sprite = ResourceManager.Instance.GetSprite("UI/Icon/redPacket");
            FlyIcon2(sprite, new Vector2(69, 78), startPosition, targetPosition, 0.5f, 30, 0.8f, false);
            // The label appears 1.5 seconds after the call, a fixed delay not tied to the flight
            // duration.
            Invoke("ShowRedEnvelopeIconFlyText", 1.5f);
        }

        void ShowRedEnvelopeIconFlyText()
        {
            // The default count of 0 suppresses the label, so callers get icons alone by leaving
            // the count out.
            if (flyRedEnvelopeCount > 0)
            {
                ShowFlyText(flyRedEnvelopeEndPosition, "+" + flyRedEnvelopeCount, new Color(1, 1, 1, 1));
            }
        }

        /// <summary>
        /// Creates the label prefab at the given local position inside the icon container;
        /// FlyTextController then grows, lifts, fades and destroys it by itself.
        /// </summary>
        public void ShowFlyText(Vector2 position, string text, Color textColor)
        {
            Debug.LogError("ShowFlyText");
            GameObject flyIcon = Object.Instantiate(ResourceManager.Instance.GetObject(flyTextDir));
            flyIcon.transform.SetParent(flyIconContainer);
            flyIcon.transform.localPosition = Vector3.zero;

            (flyIcon.transform as RectTransform).anchoredPosition = position;
            flyIcon.transform.localScale = Vector3.one;
            flyIcon.GetComponent<FlyTextController>().SetText(text, textColor);
        }

    /// <summary>
    /// 飞红包icon
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="isScene"></param>
    public void FlyRedPacketIcon(Transform start, Transform end, bool isScene = true)
    {

        MonoSingleton<Game>.Instance.sound.PlayEffect("gold");
        
        // The start point goes through the main camera when it belongs to the 3D scene and through
        // the UI camera otherwise; the end point always goes through the UI camera.
        Vector3 fromPosition = Camera.main.WorldToScreenPoint(start.position);
        Vector3 targetPosition = uiCamera.WorldToScreenPoint(end.position);

        if (!isScene)
        {
            fromPosition = uiCamera.WorldToScreenPoint(start.position);
        }

        Vector2 targetF3Position = Instance.ScreenToUIPosition(new Vector2(targetPosition.x, targetPosition.y));
        Vector2 fromF3Postion = Instance.ScreenToUIPosition(new Vector2(fromPosition.x, fromPosition.y));
        Sprite sprite = ResourceManager.Instance.GetSprite("UI/Icon/redPacket");
        // Ten icons of 80 × 78 with bias 0.1 give control points between 0.35 and 0.65 of the
        // horizontal distance, a gentler fan than FlyIcon's defaults.
        FlyIcon(sprite, new Vector2(80, 78), fromF3Postion, targetF3Position, 0.5f, 10, 0.1f, false);
    }

    /// <summary>
    /// 飞金币icon
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="isScene"></param>
    public void FlyGoldIcon(Transform start, Transform end, bool isScene = true)
    {
        Vector3 fromPosition = Camera.main.WorldToScreenPoint(start.position);
        Vector3 targetPosition = uiCamera.WorldToScreenPoint(end.position);

        if (!isScene)
        {
            fromPosition = uiCamera.WorldToScreenPoint(start.position);
        }

        Vector2 targetF3Position = Instance.ScreenToUIPosition(new Vector2(targetPosition.x, targetPosition.y));
        Vector2 fromF3Postion = Instance.ScreenToUIPosition(new Vector2(fromPosition.x, fromPosition.y));
        Sprite sprite = ResourceManager.Instance.GetSprite("UI/Icon/gold");
        FlyIcon(sprite, new Vector2(80, 78), fromF3Postion, targetF3Position, 0.5f, 10, 0.1f, false);
    }
    /// <summary>
    /// 飞活跃icon
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="isScene"></param>
    public void FlyActiveIcon(Transform start, Transform end, bool isScene = true)
    {
        Vector3 fromPosition = Camera.main.WorldToScreenPoint(start.position);
        Vector3 targetPosition = uiCamera.WorldToScreenPoint(end.position);

        if (!isScene)
        {
            fromPosition = uiCamera.WorldToScreenPoint(start.position);
        }

        Vector2 targetF3Position = Instance.ScreenToUIPosition(new Vector2(targetPosition.x, targetPosition.y));
        Vector2 fromF3Postion = Instance.ScreenToUIPosition(new Vector2(fromPosition.x, fromPosition.y));
        Sprite sprite = ResourceManager.Instance.GetSprite("UI/Icon/active");
        FlyIcon(sprite, new Vector2(80, 78), fromF3Postion, targetF3Position, 0.5f, 10, 0.1f, false);
    }


    /// <summary>
    ///飞经验icon 
    /// </summary>
    /// <param name="targetScreenPosition"></param>
    /// <param name="starCount"></param>
    public void FlyStarIcon(Vector2 targetScreenPosition, float starCount = 0)
        {
            Vector2 targetPosition = Instance.ScreenToUIPosition(targetScreenPosition);
            Vector2 startPosition = Vector3.zero;

            flyStarEndPosition = targetPosition;
            flyStarCount = starCount;
            Sprite sprite = ResourceManager.Instance.GetSprite("UI/Icon/expIcon");
            FlyIcon2(sprite, new Vector2(80, 78), startPosition, targetPosition, 0.5f, 30, 0.8f, false);
            Invoke("ShowStarIconFlyText", 1.5f);
        }

        void ShowStarIconFlyText()
        {
            if (flyStarCount > 0)
            {
                ShowFlyText(flyStarEndPosition, "+" + flyStarCount, new Color(1, 1, 1, 1));
            }
        }

        Vector2 flyStarEndPosition = Vector2.zero;
        float flyStarCount = 0;

        public void FlyDiamondIcon(Vector2 targetScreenPosition, float diamondCount = 0)
        {
            Vector2 targetPosition = Instance.ScreenToUIPosition(targetScreenPosition);
            Vector2 startPosition = Vector3.zero;

            flyDiamondEndPosition = targetPosition;
            flyDiamondCount = diamondCount;
            Sprite sprite = ResourceManager.Instance.GetSprite("UI/Icon/smallDiamondIcon");
            FlyIcon2(sprite, new Vector2(78, 65), startPosition, targetPosition, .5f, 30, 0.8f, false);

            Invoke("ShowDiamondIconFlyText", 1.5f);
        }

        void ShowDiamondIconFlyText()
        {
            if (flyDiamondCount > 0)
            {
                ShowFlyText(flyDiamondEndPosition, "+" + flyDiamondCount, new Color(1, 1, 1, 1));
            }
        }

        Vector2 flyDiamondEndPosition = Vector2.zero;
        float flyDiamondCount = 0;

        /// <summary>
        /// Moves a single icon in a straight line between two screen points converted to local
        /// space, without rotation, and stores the target and count for the label.
        /// </summary>
        public void FlyPaoPao(Sprite iconSprite, Vector2 iconSize, Vector2 startScreenPosition, Vector2 targetScreenPosition, float duration, int rewardCount)
        {
            Vector2 targetPosition = Instance.ScreenToUIPosition(targetScreenPosition);
            Vector2 startPosition = Instance.ScreenToUIPosition(startScreenPosition);

            flyPaoPaoEndPosition = targetPosition;
            flyPaoPaoCount = rewardCount;

            GameObject flyIcon = Object.Instantiate(ResourceManager.Instance.GetObject(flyIconDir));
            flyIcon.transform.SetParent(flyIconContainer);
            flyIcon.transform.localPosition = Vector3.zero;
            flyIcon.transform.localScale = Vector3.one;

            flyIcon.GetComponent<Image>().sprite = iconSprite;
            flyIcon.GetComponent<FlyIconController>().isRotate = false;
            (flyIcon.transform as RectTransform).sizeDelta = iconSize;
            (flyIcon.transform as RectTransform).anchoredPosition = startPosition;


            (flyIcon.transform as RectTransform).DOAnchorPos(targetPosition, duration).OnComplete(() => FlyPaoPaoEnd(flyIcon));

            // As with the other rewards, the label waits 1.5 seconds whatever duration the move
            // takes.
            Invoke("ShowFlyPaoPaoText", 1.5f);
        }

        private void FlyPaoPaoEnd(GameObject flyIcon)
        {
            Destroy(flyIcon);
        }

        void ShowFlyPaoPaoText()
        {
            if (flyPaoPaoCount > 0)
            {
                ShowFlyText(flyPaoPaoEndPosition, "+" + flyPaoPaoCount, new Color(1, 1, 1, 1));
            }
        }

        Vector2 flyPaoPaoEndPosition = Vector2.zero;
        float flyPaoPaoCount = 0;
    }
