/*
 * Runs one side of the endless climb. It recycles three tree segments upward as the camera rises,
 * spawns leaves ahead of the camera with optional coins above them, adds thunder objects near
 * leaves that come into view during thunder, and destroys leaves, coins and thunder that drop 30
 * units below the camera. GameControl calls updateTree on the left and right instances each frame
 * and restart between rounds. The static leafHeight and leafAddRight are shared by both instances,
 * so the sides take turns: only the side matching leafAddRight adds a leaf, and each addition
 * flips it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveTreeControal : MonoBehaviour {

	public GameObject[] trees;
    /// <summary>
    /// Start heights for the three segments, spaceY apart; init indexes this by tree index, so it
    /// needs one entry per tree.
    /// </summary>
    private float[] initPY = new float[] { -5, 14.29f, 33.58f };
    private float spaceY = 19.29f;
    /// <summary>
    /// Offset below the camera's y where segments recycle and spawned objects are destroyed; its
    /// negation is how far above the camera leaves are kept spawned.
    /// </summary>
    private float minPosY = -30f;

    public GameObject[] LeftLeaf;
    public GameObject[] RightLeaf;

    public GameObject CoinPrefab;

    /// <summary>
    /// Starting leaf heights per side, used only by init.
    /// </summary>
    private float[] leftLeafInitP = new float[] { -9.5f, 2.8f, 19.5f };
    private float[] RightLeafInitP = new float[] { -10f, -2.7f, 10.2f };
    private List<LeafSetPos> leafList;
    private List<LeafSetPos> toRemoveList;

    private List<GameObject> CoinList = new List<GameObject>();
    private List<GameObject> toRemoveCoinList = new List<GameObject>();

    private List<GameObject> ThunderList = new List<GameObject>();
    private List<GameObject> toRemoveThunderList = new List<GameObject>();

    public GameObject ThunderPrefab;

    /// <summary>
    /// Highest leaf height on either side; static so both instances build one shared, alternating
    /// column of leaves.
    /// </summary>
    private static float leafHeight;
    private static bool leafAddRight = true;
    public bool isRightTree = false;

    private float minLeafSpace = 6f;
    private float maxLeafSpace = 10f;

    /// <summary>
    /// Stays true until the first updateTree, making restart a no-op before any play.
    /// </summary>
    private bool isFirst = true;
	// Use this for initialization
	void Start () {
        if (trees.Length != initPY.Length)
        {
            Debug.LogError("trees error");
        }

        leafList = new List<LeafSetPos>();
        toRemoveList = new List<LeafSetPos>();
        init();
	}

    public void restart() {
        if (isFirst)
            return;
        destroyLeaf();
        destroyCoin();
        destroyThunder();
        init();
    }

    private void init()
    {
        // Reset by each instance's init, then raised to at least 25, so after both inits it is 25.
        leafHeight = 0f;
        for (int i = 0, length = trees.Length; i < length; i++)
        {
            Vector3 pos = trees[i].transform.localPosition;
            trees[i].transform.localPosition = new Vector3(pos.x, initPY[i], pos.z);
        }

        if (isRightTree)
        {
            for (int i = 0, length = RightLeafInitP.Length; i < length; i++)
            {
                LeafSetPos leaf = getALeaf();
                leaf.transform.localPosition = leaf.oPos + Vector3.up * RightLeafInitP[i];
                setHighestY(RightLeafInitP[i]);
            }
        }
        else
        {
            for (int i = 0, length = leftLeafInitP.Length; i < length; i++)
            {
                LeafSetPos leaf = getALeaf();
                leaf.transform.localPosition = leaf.oPos + Vector3.up * leftLeafInitP[i];
                setHighestY(leftLeafInitP[i]);
            }
        }

        setHighestY(25);
    }

    private void setHighestY(float posY) { 
        if(leafHeight < posY)
            leafHeight = posY;
    }

	public void updateTree(CameraMoving cm ,float dt) {
        for (int i = 0, length = trees.Length; i < length; i++)
        {
            // Example: camera at y 40 gives a threshold of 10; a segment at 9 is moved above its
            // predecessor and cm.addSpeed is called.
            if (trees[i].transform.localPosition.y <= minPosY + cm.gameObject.transform.localPosition.y)
            {
                toUp(trees, i);
                cm.addSpeed();
            }
        }

        if (leafAddRight)
        {
            if (isRightTree)
                addLeaf(cm);
        }
        else {
            if(!isRightTree)
                addLeaf(cm);
        }



        CleanCoin(cm);
        CleanLeaf(cm);
        cleanThunder(cm);
        isFirst = false;
	}

    private void toUp(GameObject[] list ,int index) {
        // Index 0 wraps to the last segment, so segments form a ring: with y -5, 14.29, 33.58,
        // segment 0 moves to 33.58 + 19.29 = 52.87.
        int previous = index - 1;
        if (index == 0) {
            previous = list.Length - 1;
        }
        list[index].transform.localPosition = list[previous].transform.localPosition + Vector3.up * spaceY;

    }

    private float getRandomHeight() {
        // Below score 250 gaps range 9 to 13 units; from 250 on, 6 to 10.
        if (GameControl.Score < 250)
            return Random.Range(minLeafSpace * 1.5f, maxLeafSpace * 1.3f);
        return Random.Range(minLeafSpace, maxLeafSpace);
    }

    private void addLeaf(CameraMoving cm)
    {
        // Spawns while the top leaf is less than 30 units above the camera, at most one leaf per
        // call.
        if((minPosY* -1  + cm.transform.localPosition.y) > leafHeight)
        {
            float leafY = leafHeight + getRandomHeight();
            setHighestY(leafY);
            LeafSetPos leaf = getALeaf();
            leaf.transform.localPosition = leaf.oPos + Vector3.up * leafY;
            // Hands the next leaf to the other side.
            leafAddRight = !leafAddRight;
            addCoin(leaf);
        }
    }

    private void addCoin(LeafSetPos leaf) {
        float t = Random.Range(0f,1f);
        bool canAdd = false;
        // Roughly half of new leaves get a coin 3 to 8 units above them.
        if (t > 0.5f) {
            canAdd = true;
        }
        if (canAdd) {
            getCoinGO().transform.localPosition = leaf.transform.localPosition + Vector3.up * Random.Range(3f, 8f);
        }
    }

    private void cleanThunder(CameraMoving cm) {
        // Collects first and removes afterwards, so the list is not changed while indexed;
        // CleanCoin and CleanLeaf follow the same pattern.
        for (int i = ThunderList.Count, j = 0; j < i; j++) {
            if (ThunderList[j].transform.localPosition.y < minPosY + cm.gameObject.transform.localPosition.y)
            {
                toRemoveThunderList.Add(ThunderList[j]);
            }
        }

        for (int j = 0; j < toRemoveThunderList.Count; j++)
        {
            ThunderList.Remove(toRemoveThunderList[j]);
        }

        if (toRemoveThunderList.Count > 0)
        {
            for (int j = 0; j < toRemoveThunderList.Count; j++)
            {
                Destroy(toRemoveThunderList[j]);
            }
            toRemoveThunderList.Clear();
        }
    }

    private void CleanCoin(CameraMoving cm) {
        for (int i = CoinList.Count, j = 0; j < i; j++) {
            if (CoinList[j].transform.localPosition.y < minPosY + cm.gameObject.transform.localPosition.y)
            {
                toRemoveCoinList.Add(CoinList[j]);
            }
        }

        for (int j = 0; j < toRemoveCoinList.Count; j++)
        {
            CoinList.Remove(toRemoveCoinList[j]);
        }

        if (toRemoveCoinList.Count > 0)
        {
            for (int j = 0; j < toRemoveCoinList.Count; j++)
            {
                Destroy(toRemoveCoinList[j]);
            }
            toRemoveCoinList.Clear();
        }
    }

    private void CleanLeaf(CameraMoving cm) { 
        for(int i = leafList.Count,j = 0 ;j < i;j++){
            if (leafList[j].transform.localPosition.y < minPosY + cm.gameObject.transform.localPosition.y)
            {
                toRemoveList.Add(leafList[j]);
            }
        }

        for (int j = 0; j < toRemoveList.Count;j++)
        {
            leafList.Remove(toRemoveList[j]);
        }

        if (toRemoveList.Count > 0)
        {
            for (int j = 0; j < toRemoveList.Count; j++)
            {
                Destroy(toRemoveList[j].gameObject);
            }
            toRemoveList.Clear();
        }
    }

    private LeafSetPos getALeaf() {
        int index = 0;
        GameObject obj = null;
        LeafSetPos result = null;
        if (isRightTree)
        {
            index = Random.Range(0, RightLeaf.Length);
            obj = RightLeaf[index];
        }
        else
        {
            index = Random.Range(0, LeftLeaf.Length);
            obj = LeftLeaf[index];
        }
        obj = Instantiate(obj) as GameObject;
        obj.transform.parent = this.transform;
        // Named after leafHeight at creation: in addLeaf that is the new leaf's height, in init
        // the height before it is raised.
        obj.name = leafHeight.ToString();
        result = obj.GetComponent<LeafSetPos>();
        // The back-reference lets the leaf's OnBecameVisible call onLeafBecameVisible here.
        result.MTC = this;
        // Leaves on this side are appended bottom to top, which getNextLeaf relies on.
        leafList.Add(result);
        return result;
    }

    private GameObject getCoinGO() {
        GameObject obj = Instantiate(CoinPrefab) as GameObject;
        obj.transform.parent = this.transform;
        CoinList.Add(obj);
        return obj;
    }

    private void destroyThunder() {
        // The pending lists are normally empty here, since each clean pass clears them.
        for (int i = 0; i < toRemoveThunderList.Count; i++)
        {
            Destroy(toRemoveThunderList[i]);
        }
        toRemoveThunderList.Clear();

        for (int i = 0; i < ThunderList.Count; i++)
        {
            Destroy(ThunderList[i]);
        }
        ThunderList.Clear();
    }

    private void destroyCoin() {
        for (int i = 0; i < toRemoveCoinList.Count; i++)
        {
            Destroy(toRemoveCoinList[i]);
        }
        toRemoveCoinList.Clear();

        for (int i = 0; i < CoinList.Count; i++) {
            Destroy(CoinList[i]);
        }
        CoinList.Clear();
    }

    public void destroyLeaf() { 
        for(int i = 0;i < toRemoveList.Count;i++){
            Destroy(toRemoveList[i].gameObject);
        }
        toRemoveList.Clear();

        for (int i = 0; i < leafList.Count; i++)
        {
            Destroy(leafList[i].gameObject);
        }
        leafList.Clear();
    }

    public void onLeafBecameVisible(GameObject obj) { 
        if(!GameControl.isThunder || !GameControl.isInGame)
            return;
        // Only half of qualifying leaves spawn thunder.
        if (Random.Range(0f, 1f) < 0.5f)
            return;
        GameObject nextLeaf = getNextLeaf(obj);
        if (nextLeaf != null)
        {
            // Thunder goes 1 to 3 units below the next higher leaf on this side, not the one just
            // seen.
            getAThunder().transform.localPosition = nextLeaf.transform.localPosition - Vector3.up * Random.Range(1f, 3f);
        }
    }

    private GameObject getNextLeaf(GameObject obj) { 
        // For the top leaf this returns null; a leaf not in the list gives IndexOf -1, so the
        // first listed leaf is returned.
        int index = leafList.IndexOf(obj.GetComponent<LeafSetPos>());
        if (leafList.Count > index + 1)
        {
            return leafList[index + 1].gameObject;
        }
        return null;
    }

    private GameObject getAThunder() { 
        GameObject obj = Instantiate(ThunderPrefab) as GameObject;
        obj.transform.parent = this.transform;
        ThunderList.Add(obj);
        return obj;
    }
}
