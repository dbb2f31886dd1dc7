/*
 * Pins an object to one screen edge once at Start, setting x or y to the tk2dCamera screen extents
 * plus Offset and leaving the other axes as they were.
 */
using UnityEngine;

/// <summary>
/// Top and Right use the extents' maxima, Bottom and Left the minima.
/// </summary>
public enum Fitter
{
    Top,
    Right,
    Bottom,
    Left
};

public class ScreenFitter : MonoBehaviour
{
    public Fitter FitterSide;
    /// <summary>
    /// Added to the edge coordinate, so a negative value on Top or Right moves the object inward.
    /// </summary>
    public int Offset;

    void Start()
    {
        switch (FitterSide)
        {
            case Fitter.Top:
                transform.position = new Vector3(transform.position.x, tk2dCamera.Instance.ScreenExtents.yMax + Offset, transform.position.z);
                break;
            case Fitter.Bottom:
                transform.position = new Vector3(transform.position.x, tk2dCamera.Instance.ScreenExtents.yMin + Offset, transform.position.z);
                break;
            case Fitter.Left:
                transform.position = new Vector3(tk2dCamera.Instance.ScreenExtents.xMin + Offset, transform.position.y, transform.position.z);
                break;
            case Fitter.Right:
                transform.position = new Vector3(tk2dCamera.Instance.ScreenExtents.xMax + Offset, transform.position.y, transform.position.z);
                break;
        }
    }

    void Update()
    {

    }
}
