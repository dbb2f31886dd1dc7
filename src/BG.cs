/*
 * Only exposes a tiled sprite field; the component itself does nothing.
 */
using UnityEngine;

public class BG : MonoBehaviour
{
    public tk2dTiledSprite Pattern;

    void Start()
    {
    }

    
    void Update()
    {

    }
}
