/*
 * Turns off the attached Image on Awake, so every projectile object starts out invisible.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 *发射单位：炮弹或子弹雨的精灵发射物体
 */
public class Arrow : MonoBehaviour {
    public bool isFlag = false;
    public int iId = 0;


    void Awake() {
        // 初始化的时候，要把所有子弹设置不可视
        GetComponent<Image>().enabled = false;
    }
}
