/*
 * Builds and captures a share image: resetData writes the score into two labels, doShootScreen
 * picks a random background and starts a capture from shareCamera, and the JPEG bytes go to
 * SYVEZAIntfaceMgr.shareImageByte.
 */
using UnityEngine;
using System.Collections;

public class ShareRoot : MonoBehaviour
{
    public SpriteRenderer playerRender;
    public TextMesh curSccore;
    public TextMesh curSccoreCenter;
    public SpriteRenderer bg;
    public Sprite[] shareImage;
    private string oldStr;
    private int score;

    public Camera shareCamera;

    void Awake()
    {
        // The label's initial text is kept as a suffix, so each resetData shows the score followed
        // by it.
        oldStr = curSccore.text;
    }
    public void resetData(Sprite playerSprite, int curScore)
    {
        curSccore.text = curScore + oldStr;
        curSccoreCenter.text = curScore + oldStr;
        score = curScore;
    }

    public void doShootScreen()
    {

        int index = Random.Range(0, shareImage.Length);
        bg.sprite = shareImage[index];
        // The last background shows the centred label; every other one shows the corner label.
        bool isLast = index == shareImage.Length - 1;
        curSccore.gameObject.SetActive(!isLast);
        curSccoreCenter.gameObject.SetActive(isLast);
        StartCoroutine(CaptureByCamera(shareCamera,new Rect(0,0,400,400),"dodo.jpg"));
       
    }

    private IEnumerator CaptureByCamera(Camera mCamera, Rect mRect, string mFileName)
    {
        yield return new WaitForEndOfFrame();
        var mRender = mCamera.targetTexture;

        // Render the image
        mCamera.Render();
        RenderTexture.active = mRender;
        Debug.LogError(mRect.width + "," + mRect.height);
        // The size passed in is replaced by the render texture's size; shareCamera needs a
        // targetTexture.
        mRect.width = mRender.width;
        mRect.height = mRender.height;
        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);

        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();
        RenderTexture.active = null;
        
        byte[] bytes = mTexture.EncodeToJPG();
        Destroy(mTexture);
        SYVEZAIntfaceMgr.shareImageByte(bytes,-1);
    }
}
