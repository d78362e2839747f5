using UnityEngine;

public class RendererHandle : MonoBehaviour
{

    public int order;
    public string layerName;
    // Use this for initialization
    void Start()
    {
        // Only the order is applied; layerName is not written to the renderer.
        GetComponent<Renderer>().sortingOrder = order;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
