/*
 * While the mouse is held on this object, each frame it moves to the point where a cursor ray hits
 * the given layers. It then shifts along its local up axis by minus that hit's height; for
 * example, a hit at y = 2 moves it 2 units down.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class dragPot : MonoBehaviour
{
    
    public LayerMask layer;
    private bool _isDrag;

    private void Update()
    {
        if(_isDrag && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out var hit, 1000, layer.value))
        {
            Debug.Log(hit.collider.name);
            transform.position = hit.point;
            transform.Translate(Vector3.up * hit.point.y * -1);
        }
    }
    private void OnMouseDown()
    {
        _isDrag = true;
    }
    private void OnMouseUp()
    {
        _isDrag = false;
    }
}
