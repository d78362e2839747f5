/*
 * Renders a camera off-screen into a texture and saves it as a PNG file, using a coroutine that
 * does the capture once the frame has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ShareComp : MonoBehaviour {
	public Camera shareCamera;
    public TextMesh scoreNum;
    public SpriteRenderer playerSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator CaptureByCamera(Camera mCamera, Rect mRect, string mFileName)
    {
        // Waiting for the end of the frame lets that frame's rendering finish before the camera is
        // redirected.
        yield return new WaitForEndOfFrame();

        // 初始化RenderTexture  
        RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 0);
        // 设置相关相机的targetTexture为rt, 并手动渲染相关相机  
        mCamera.targetTexture = mRender;
        mCamera.Render();
        // 激活这个rt, 并从中中读取像素。  
        RenderTexture.active = mRender;
        // The texture uses the rect's size, RGB24 and no mipmaps, so a 0,0,720,1280 rect gives a
        // 720x1280 image read from the active render texture.
        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        mTexture.ReadPixels(mRect, 0, 0);// 注：这个时候，它是从RenderTexture.active中读取像素 
        mTexture.Apply();

        // 重置相关参数，以使用camera继续在屏幕上显示  
        mCamera.targetTexture = null;
		// Clearing the camera target and the active render texture sends rendering back to the
		// screen before the temporary texture is destroyed.
		RenderTexture.active = null; // added to avoid errors  
        Destroy(mRender);


        // The pixels are PNG-encoded before the texture is destroyed, and the bytes are then
        // written to mFileName, replacing any file already there.
        byte[] bytes = mTexture.EncodeToPNG();
        Destroy(mTexture);
        File.WriteAllBytes(mFileName, bytes);
    }
}
