/*
 * Fades a full-screen GUI texture to clear when the scene starts, lerping alpha each frame and
 * snapping it to fully clear once it drops to 0.2 or below.
 */
using UnityEngine;

public class fader : MonoBehaviour {
    bool startToFade;
    public float fadeSpeed = 1.5f;
    bool sceneStarting = true;

    void Awake() {
        startToFade = false;
  
        guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
        Invoke("startFading", 0f);
    }
    void startFading() {
        startToFade = true;
    }
    void Update() {

        if (startToFade && sceneStarting) {
            StartScene();
        }
    }
    
    void FadeToClear() {
        guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
    }
   
    void StartScene() {
        FadeToClear();
        if (guiTexture.color.a <= 0.2f) {
            guiTexture.color = Color.clear;
            sceneStarting = false;
        }
    }
}
