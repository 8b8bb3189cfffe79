using UnityEngine;

public class EbaloOff : MonoBehaviour
{
    AudioSource diman;
    // Start is called before the first frame update
    void Start()
    {
        diman = gameObject.GetComponent<AudioSource>();
    }

    private void OnMouseDown()
    {
        EbaloNaNol();
    }
    public void EbaloNaNol()
    {
        diman.enabled = false;
    }
}
