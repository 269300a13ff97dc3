/*
 * Animates a "+N" label frame by frame: it grows for the first frames, then rises and fades until
 * it destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyTextController : MonoBehaviour
{

    Text text;
    Text text1;

    private void Awake()
    {
        text = gameObject.GetComponent<Text>();
        // Requires a child named FlyText1 with a Text component, which SetText keeps in step with
        // the main text.
        text1 = transform.GetChildByName("FlyText1").GetComponent<Text>();
    }


    public void SetText(string str,Color textColor)
    {
        text.text = str;
        text.color = textColor;
        text1.text = str;
        text1.color = textColor;
    }

    int frameCount = 0;
    private void Update()
    {
        // Frames 0 to 20 add 0.01 to the scale each frame, taking a label that starts at scale 1
        // to 1.21; after that it rises 1 unit per frame.
        if (frameCount <= 20)
        {
            transform.localScale = transform.localScale + new Vector3(0.01f, 0.01f, 0.01f);
        }
        else
        {
            (transform as RectTransform).anchoredPosition = (transform as RectTransform).anchoredPosition + new Vector2(0, 1);

            // Only the main text fades, by 0.01 per frame, so a label starting at alpha 1 lives
            // about 100 more frames; the speed depends on frame rate.
            if (text.color.a > 0)
            {
                text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - 0.01f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        frameCount++;
    }

}
