/*
 * Gives the Image its own material instance built from shader. It copies each entry of value into
 * shader floats named "_v" plus the index, once in Start and again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFanImage : MonoBehaviour
{
    public float[] value;
    public Shader shader;
    Image image;
    void Start()
    {
        image = GetComponent<Image>();
        image.material = new Material(shader);
        for (int i = 0; i < value.Length; i++)
        {
            // Values below 0.01 are raised to 0.01, so a zero or negative entry is sent as 0.01.
            image.material.SetFloat("_v" + i, Mathf.Max(value[i], 0.01f));
        }
    }
    private void Update()
    {
        
        for (int i = 0; i < value.Length; i++)
        {
            image.material.SetFloat("_v" + i,Mathf.Max(value[i],0.01f));
        }
    }
}
