/*
 * Sets the orthographic size of the camera on this object once, in Awake, and only in portrait
 * orientation, so a 1080x1920 layout keeps its full width on screens narrower than 9:16. The 9.6
 * base size times 1080/1920 gives 5.4, the size a 9:16 screen would need for that width.
 */
using UnityEngine;

public class CameraAutoFix : MonoBehaviour {
	public void Awake() {
		ScreenOrientation orientation = Screen.orientation;

        Camera camera = gameObject.GetComponent<Camera>();
		float realAspect = camera.aspect;

		//16:9的宽高比，Unity摄像机默认改变的是竖向的尺寸，所以横向需要调整为16:9
		float adjustHeight = 9.6f;


		float nResize = 0;


		float v_ui = 1920.0f;

		float v_height = 1080;

		//目标分辨率高度与UI布局分辨率高度的比例
		nResize = v_height / v_ui;
		
		
		//修正后应该的高度
		//两分辨率相等时应该为9.6,这个算法可以保持缩放后矩阵不压缩只适配
		float adjustHeightEnd = adjustHeight * nResize;//9.6*((1080)/1920);
		
		
		switch(orientation) {
		case ScreenOrientation.Portrait:
			
			
			//真实比例小于16：9（更细长），则摄像机视野等于  16：9 应该有的视野（调整后的UI尺寸）/（真实宽高比）
			if (realAspect < nResize) {
				// Example: aspect 0.5 gives 5.4 / 0.5 = 10.8. At exactly 0.5625 neither branch
				// runs, and the size set in the editor stays.
				camera.orthographicSize = adjustHeightEnd / realAspect;
			} 
			//大于16：9（更正常），则摄像机视野等于  16：9 应该有的视野
			if (realAspect > nResize) {
				camera.orthographicSize = adjustHeight;
			} 
			break;
			
		}
	}
}
