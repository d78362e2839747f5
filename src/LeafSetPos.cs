/*
 * Tells its MTC controller whenever this leaf's renderer becomes visible to a camera.
 */
using UnityEngine;
public class LeafSetPos : MonoBehaviour
{

    public Vector3 oPos;
    public GameObject ThunderGo;

    public MoveTreeControal MTC;
    void OnBecameVisible()
    {
        MTC.onLeafBecameVisible(this.gameObject);
    }
}
