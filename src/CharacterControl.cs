/*
 * Runs the player's climb-and-jump loop as a small state machine driven each frame by
 * updateCharacter. From Init or Stay, a touch starts climbing straight up. Releasing the touch
 * jumps along a Bezier arc to the mirrored x position a little higher, landing in Stay after 0.2
 * seconds. Collisions decide the rest: a Thunder object leads to a drop after a delay, a Leaf
 * object drops the player at once, and a Coin object raises OnAddCoin. A drop adds a heavy
 * Rigidbody2D and becomes Death one second later. Climb speed is scaled by a multiplier that grows
 * with each landing in the second half of the run and resets while standing in the first half.
 */
using System;
using UnityEngine;

public class CharacterControl : MonoBehaviour
{
    /// <summary>
    /// Defaults to an empty delegate, so it can be raised with no subscribers.
    /// </summary>
    public static event Action<int> OnAddCoin = delegate
    {
    };

    private CharacterStatueEnum m_statue;

    private float m_curJumpTime;

    private Vector3 m_targetP;

    private Vector3[] m_bezierList;

    private Rigidbody2D m_rigidBody2d;

    private BoxCollider2D m_box2d;

    public Animator anim;

    public PlayerAnim playerAnim;

    public SpriteRenderer playerSprite;

    private bool m_isClambed;

    private float moveSpeed = GameControl.Max_Move_Speed;

    private float treeSpace = 15f;

    public float upAngle = 45f;

    private float m_jumpingTime = 0.2f;

    private int m_bezicount = 20;

    private float oPosX = -6f;

    /// <summary>
    /// Multiplier on climb speed, kept between 1 and 3 by doSlow and doQuick.
    /// </summary>
    private float addSpeedY = 1f;

    public CharacterStatueEnum curStatue
    {
        get
        {
            return m_statue;
        }
    }

    public bool isClambed
    {
        get
        {
            return m_isClambed;
        }
    }

    private void Start()
    {
        m_rigidBody2d = transform.GetComponent<Rigidbody2D>();
        m_box2d = transform.GetComponent<BoxCollider2D>();
    }

    public void setCharacter(int id)
    {
        // Copies the three animation sprites for the chosen id and shows the first one right away.
        PlayerData playerDataById = PlayerManager.Instance.getPlayerDataById(id);
        playerAnim.anim1 = playerDataById.sprite1;
        playerAnim.anim2 = playerDataById.sprite2;
        playerAnim.anim3 = playerDataById.sprite3;
        playerSprite.sprite = playerDataById.sprite1;
    }

    private void setStartPos()
    {
        m_isClambed = false;
        // Removes any Rigidbody2D added by a drop and restores the solid collider before
        // repositioning.
        reStatue();
        changeStatue(CharacterStatueEnum.Init);
        transform.localPosition = new Vector3(oPosX, -6.2f, 10f);
        gameObject.transform.localEulerAngles = Vector3.zero;
    }

    public void restart()
    {
        setStartPos();
        m_curJumpTime = 0f;
        doSlow();
    }

    private void changeStatue(CharacterStatueEnum statue)
    {
        Debug.Log("change statue::" + statue);
        m_statue = statue;
        // The animator reads the state as an integer; Death plays the Init animation.
        int animStatue = (int)m_statue;
        if (m_statue == CharacterStatueEnum.Death)
        {
            animStatue = (int)CharacterStatueEnum.Init;
        }
        anim.SetInteger("statue", animStatue);
    }

    public void updateCharacter(float dt, float curTimeP)
    {
        // While dropping or struck, movement is left to physics and the pending Invoke calls.
        if (m_statue == CharacterStatueEnum.Drop || m_statue == CharacterStatueEnum.Thunder)
        {
            return;
        }
        if (m_statue == CharacterStatueEnum.Stay || m_statue == CharacterStatueEnum.Init)
        {
            Debug.Log(Input.touchCount);
            if (Input.touchCount > 0)
            {
                changeStatue(CharacterStatueEnum.Climb);
                m_isClambed = true;
            }
            tryDoSlow(curTimeP);
        }
        // A climb ends when no finger is down or the first touch has just ended; the jump starts
        // in the same frame.
        if (m_statue == CharacterStatueEnum.Climb && (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            changeStatue(CharacterStatueEnum.Jump);
            doJump();
        }
        // Both movement steps run every frame, and each returns at once unless its state is
        // active.
        upClimb(dt);
        Jumping(dt, curTimeP);
    }

    private void upClimb(float dt)
    {
        if (m_statue != CharacterStatueEnum.Climb)
        {
            return;
        }
        gameObject.transform.Translate(Vector3.up * moveSpeed * dt * addSpeedY);
    }

    private void Jumping(float dt, float curTimeP)
    {
        if (m_statue != CharacterStatueEnum.Jump)
        {
            return;
        }
        m_curJumpTime += dt;
        Vector3 localPosition = m_bezierList[0];
        if (m_curJumpTime >= m_jumpingTime)
        {
            // On landing, the position snaps to the exact target, which is also the curve's last
            // sample.
            localPosition = m_targetP;
            changeStatue(CharacterStatueEnum.Stay);
            m_curJumpTime = 0f;
            tryAddSpeed(curTimeP);
        }
        else
        {
            // Maps elapsed time to a sample index; for example, 0.05 seconds gives 0.05/0.2*20 =
            // 5. Index 0 keeps the first sample, which is already one step along the curve.
            int index = (int)(m_curJumpTime / m_jumpingTime * m_bezicount);
            if (index > 0 && index < m_bezierList.Length)
            {
                localPosition = m_bezierList[index];
            }
        }
        gameObject.transform.localPosition = localPosition;
    }

    private void doJump()
    {
        Vector3 localPosition = gameObject.transform.localPosition;
        // Turning 180 degrees about y makes the character face the opposite side.
        gameObject.transform.localEulerAngles += new Vector3(0f, 180f, 0f);
        // The landing point mirrors x and rises by treeSpace*tan(upAngle/180). With upAngle 45,
        // the argument is 0.25 and the rise is about 15*0.255 ≈ 3.83 units.
        m_targetP = new Vector3(localPosition.x * -1f, localPosition.y, localPosition.z) + Vector3.up * treeSpace * Mathf.Tan(upAngle / 180f);
        // The control point sits at x=0, 4 units above the landing height, which bows the arc up
        // over the middle.
        m_bezierList = BezierUtils.GetBezierList(localPosition, new Vector3(0f, m_targetP.y + 4f, localPosition.z), m_targetP, m_bezicount);
        AudioMgr.Instance.playAudio(AudioType.jump);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Thunder")
        {
            doThunder();
        }
        if (coll.gameObject.tag == "Leaf")
        {
            doDrop();
        }
        // Coins count only while the player is alive and not falling.
        if (coll.gameObject.tag == "Coin" && m_statue != CharacterStatueEnum.Drop && m_statue != CharacterStatueEnum.Death)
        {
            getACoin();
        }
    }

    private void getACoin()
    {
        OnAddCoin(1);
    }

    public void doDrop()
    {
        if (m_statue == CharacterStatueEnum.Drop || m_statue == CharacterStatueEnum.Death)
        {
            return;
        }
        AudioMgr.Instance.playAudio(AudioType.Drop);
        doDropPlayer();
    }

    private void doDropPlayer()
    {
        // Also guards the delayed call from doThunder, so a leaf hit during the delay does not
        // start a second fall.
        if (m_statue == CharacterStatueEnum.Drop || m_statue == CharacterStatueEnum.Death)
        {
            return;
        }
        changeStatue(CharacterStatueEnum.Drop);
        Invoke("doDeath", 1f);
        // The dynamic body with gravity 20 makes the player fall fast, and the trigger collider
        // lets it pass through scenery. Death follows after 1 second.
        m_rigidBody2d = gameObject.AddComponent<Rigidbody2D>();
        m_rigidBody2d.gravityScale = 20f;
        m_box2d.isTrigger = true;
        gameObject.transform.localEulerAngles = new Vector3(0f, gameObject.transform.localEulerAngles.y, 320f);
    }

    private void doThunder()
    {
        // Ignoring hits while already struck keeps repeated thunder collisions from queuing
        // several drops.
        if (m_statue != CharacterStatueEnum.Drop && m_statue != CharacterStatueEnum.Death && m_statue != CharacterStatueEnum.Thunder)
        {
            changeStatue(CharacterStatueEnum.Thunder);
            gameObject.transform.localEulerAngles = new Vector3(0f, gameObject.transform.localEulerAngles.y, 320f);
            Invoke("doDropPlayer", 0.5f);
            AudioMgr.Instance.playAudio(AudioType.ThunderDrop);
        }
    }

    private void doDeath()
    {
        changeStatue(CharacterStatueEnum.Death);
        // Removing the body stops the fall where it is and straightens the character.
        reStatue();
    }

    private void reStatue()
    {
        Destroy(m_rigidBody2d);
        m_box2d.isTrigger = false;
        gameObject.transform.localEulerAngles = Vector3.zero;
    }

    private void tryAddSpeed(float curTimeP)
    {
        // Speeds up after a landing once more than half of totalTime has passed; for example, 31
        // of 60.
        if (curTimeP / GameControl.totalTime > 0.5f)
        {
            doQuick();
        }
    }

    private void tryDoSlow(float curTimeP)
    {
        if (curTimeP / GameControl.totalTime <= 0.5f)
        {
            doSlow();
        }
    }

    public void doQuick()
    {
        // Grows by 5% per call and reaches the cap of 3 on the 23rd call, since 1.05^23 ≈ 3.07.
        addSpeedY *= 1.05f;
        if (addSpeedY >= 3f)
        {
            addSpeedY = 3f;
        }
    }

    public void doSlow()
    {
        addSpeedY = 1f;
    }
}
